/*
 * Diagnostic TEOAE outcomes; the values equal TeoaeQuickTestResult's member for member, with None
 * at 0.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeDiagnostic
{
    public enum TeoaeDiagnosticTestResult
    {
        None = 0,
        ValidResponse = 0x3377,
        IncompleteResponse = 0x4142,
        InvalidResponse = 0x7777
    }
}
