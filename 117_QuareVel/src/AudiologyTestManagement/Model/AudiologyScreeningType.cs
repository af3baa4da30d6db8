namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// The screening and diagnostic hearing test kinds, stored in the test type column beside the
    /// values of <see cref="Enums.TestType"/>, so they take values that no test type uses.
    /// </summary>
    public enum AudiologyScreeningType : short
    {
        ScreeningFull         = 0x73,
        ScreeningLight        = 0x74,
        ScreeningInconclusive = 0x75,
        DiagnosticInpatient   = 0x76,
        DiagnosticOutpatient  = 0x77,
        DiagnosticUs          = 0x78
    }
}
