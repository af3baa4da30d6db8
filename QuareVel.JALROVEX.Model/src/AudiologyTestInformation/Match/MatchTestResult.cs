/*
 * Response results; the valid and invalid codes, 0x3377 and 0x7777, equal those in SunTestResult.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Match
{
    public enum MatchTestResult
    {
        None = 0,
        ValidResponse = 0x3377,
        InvalidResponse = 0x7777
    }
}
