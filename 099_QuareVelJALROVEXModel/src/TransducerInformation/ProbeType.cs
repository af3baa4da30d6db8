namespace QuareVel.JALROVEX.Model.TransducerInformation
{
    /// <summary>
    /// Some codes have two names, such as 0x8815 for EpDp_AlphaOae and DpoaeAlpha, and 0x8816 for
    /// EpTy_100188US and DpoaeTymp. Converting either value to a string returns only one of its
    /// names, so compare by value, never by name.
    /// </summary>
    public enum ProbeType
    {
        Bone                                           = 0x0B71,
        BoneWithKey                                    = 0x0B72,
        PatKey                                         = 0x0B73,
        B81                                            = 0x0B81,
        B81WithKey                                     = 0x0B82,
        Bast                                           = 0x8600,
        Bast2                                          = 0x8601,
        PathEcc                                        = 0x8602,
        /// <summary>
        /// The twelve loopback codes are consecutive from 0x8911 to 0x891C, so Loopback n equals
        /// 0x8910 + n; for example, Loopback10 is 0x891A.
        /// </summary>
        Loopback1                                      = 0x8911,
        Loopback2                                      = 0x8912,
        Loopback3                                      = 0x8913,
        Loopback4                                      = 0x8914,
        Loopback5                                      = 0x8915,
        Loopback6                                      = 0x8916,
        Loopback7                                      = 0x8917,
        Loopback8                                      = 0x8918,
        Loopback9                                      = 0x8919,
        Loopback10                                     = 0x891A,
        Loopback11                                     = 0x891B,
        Loopback12                                     = 0x891C,
        Hda200                                         = 0xA200,
        Er3A                                           = 0xA23A,
        OtoInsert                                      = 0xA23B,
        Er3C                                           = 0xA23D,
        Ip30                                           = 0xA23E,
        GbeEarphone                                    = 0xA24A,
        Er3CMono                                       = 0xA24B,
        Ip30Mono                                       = 0xA24C,
        Hda280                                         = 0xA280,
        LineOut                                        = 0xA2F0,
        GalvanicallyIsolatedFreeFieldSpeaker           = 0xA2FE,
        FreeField                                      = 0xA2FF,
        Hda300                                         = 0xA300,
        Piep                                           = 0xA333,
        Piepm                                          = 0xA334,
        ComCable                                       = 0xC0CA,
        LabelPrinter                                   = 0xC0CB,
        TriggerCable                                   = 0xCEC2,
        TalkThrough                                    = 0xCEC3,
        Pd81                                           = 0xD081,
        Pd81_2022                                      = 0xD082,
        MaicoDD45                                      = 0xD090,
        Tdh39                                          = 0xD091,
        Me70                                           = 0xD092,
        /// <summary>
        /// The hex digits are written in mixed case here, but that has no effect on the values.
        /// </summary>
        Hd201                                          = 0xd201,
        MaicoDD45Uncorrected                           = 0xdd46,
        MaicoDD65                                      = 0xdd65,
        MaicoDD65v2                                    = 0xdd67,
        DD45Contra                                     = 0xdd66,
        DD450                                          = 0xD450,
        PortEmpty                                      = 0xEBBE,
        ECochGCable                                    = 0xECCA,
        ECochGCableMiniClips                           = 0xECCB,
        ECochGCableCrocoClips                          = 0xECCC,
        /// <summary>
        /// The short cable has the higher code.
        /// </summary>
        A7iElectrodeCableShort                         = 0xA704,
        A7iElectrodeCableLong                          = 0xA703,
        AccuScreen2Teoae                               = 0xFE05,
        AccuScreen2Dpoae                               = 0xFE07,
        AccuScreen2Coupler                             = 0xFE13,
        AccuScreen2Loopback                            = 0xFE64,
        /// <summary>
        /// The OAE probe codes in the 0x87xx and 0x88xx ranges are not ordered by age group; for
        /// example, 0x8813 is VIP while 0x8814 is Child2.
        /// </summary>
        TeoaeNewBorn                                   = 0x8711,
        TeoaeChild                                     = 0x8712,
        TeoaeChild2                                    = 0x8713,
        DpoaeNewBorn                                   = 0x8811,
        DpoaeChild                                     = 0x8812,
        DpoaeChild2                                    = 0x8814,
        EpDp_AlphaOae                                  = 0x8815,
        DpoaeAlpha                                     = 0x8815,
        DpoaeVIP                                       = 0x8813,
        DpoaeVIP2                                      = 0x8817,
        EpTy_100188US                                  = 0x8816,
        DpoaeTymp                                      = 0x8816,
        DpoaeTymp2                                     = 0x8818,
        EpLt_101021_101022                             = 0x8819,
        EpLt_101028                                    = 0x8820,
        EpLt_101023                                    = 0x8821,
    }
}
