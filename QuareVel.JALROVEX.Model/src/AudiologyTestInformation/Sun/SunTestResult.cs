/*
 * Response results with None at 0, holding the same codes as MatchTestResult.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun
{
    public enum SunTestResult
    {
        None = 0,
        ValidResponse = 0x3377,
        InvalidResponse = 0x7777
    }
}
