/*
 * Outcome codes with None at 0, so a default-initialised value reads as None.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio
{
    public enum MagicSingleTestResult
    {
        None = 0,
        ValidResponse = 170,
        InvalidResponse = 187,
        Incomplete = 204
    }
}
