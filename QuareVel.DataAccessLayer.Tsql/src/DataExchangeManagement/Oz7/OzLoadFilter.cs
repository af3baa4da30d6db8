namespace QuareVel.DataAccessLayer.Tsql.DataExchangeManagement.Oz7;

/// <summary>
/// This enumeration represents the various filter alternativs for loading patient and audiology test information from a data store.
/// </summary>
[Flags]
internal enum OzLoadFilter
{
    None                        = 0b00000000,
    NewPatients                 = 0b00000001,
    ChangedPatients             = 0b00000010,
    SelectedPatients            = 0b00000100,
    NewTests                    = 0b00001000,
    ChangedTests                = 0b00010000,
    /// <summary>
    /// The bit 0b00100000 is not assigned, so this flag jumps from 0b00010000 to 0b01000000.
    /// </summary>
    ConsiderPatientWithTestsOnly= 0b01000000,
    /// <summary>
    /// Values are single bits, so filters combine with bitwise OR and are checked with HasFlag or a
    /// mask.
    /// </summary>
    Ordered                     = 0b10000000,
}
