/*
 * Quick TEOAE outcomes; None is 0, the default for an unset value.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.TeoaeQuick
{
    public enum TeoaeQuickTestResult
    {
        None = 0,
        ValidResponse = 0x3377,
        IncompleteResponse = 0x4142,
        InvalidResponse = 0x7777
    }
}
