namespace QuareVel.DataExchange.Model
{
    /// <summary>
    /// The value 0x9 is not used, so ZalrorioAlgo3IInstrument is 0xA; keep the existing values when
    /// adding systems.
    /// </summary>
    public enum DataExchangeSystem
    {
        Empty                  = 0x00000000,
        PathFlashDataRecord    = 0x00000001,
        GdtFlatFile            = 0x00000002,
        Excel                  = 0x00000003,
        HiTrack                = 0x00000004,
        Oz                     = 0x00000005,
        EScreenerPlus          = 0x00000006,
        NhsHamburg             = 0x00000007,
        AudioSc                = 0x00000008,
        ZalrorioAlgo3IInstrument  = 0x0000000A
    }
}
