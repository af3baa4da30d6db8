/*
 * Language codes with Default at 0; most nonzero values equal MatchLanguageId's, but EnglishUs and
 * Hindi have no match there.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Sun
{
    public enum SunLanguageId
    {
        Default = 0,
        German = 25701,
        Italian = 26996,
        EnglishUs = 24941,
        French = 26226,
        Spanish = 25971,
        Russian = 29301,
        Hindi = 26729
    }
}
