namespace QuareVel.AudiologyTestManagement.Model
{
    /// <summary>
    /// The screening and diagnostic hearing test kinds, stored in the test type column as the
    /// codes of their <see cref="Enums.TestType"/>.
    /// </summary>
    public enum AudiologyScreeningType : short
    {
        ScreeningFull         = (short)Enums.TestType.TeoaeScreening,
        ScreeningLight        = (short)Enums.TestType.AbrScreening,
        ScreeningInconclusive = (short)Enums.TestType.DpoaeScreening,
        DiagnosticInpatient   = (short)Enums.TestType.DpoaeDiagnostic,
        DiagnosticOutpatient  = (short)Enums.TestType.TeoaeDiagnostic,
        DiagnosticUs          = (short)Enums.TestType.AbrDiagnostic
    }
}
