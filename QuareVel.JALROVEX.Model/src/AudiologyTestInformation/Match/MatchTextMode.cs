/*
 * Text modes numbered 1 to 4; with no zero member, a default value matches none.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Match
{
    public enum MatchTextMode : int
    {
        ThreshLabel = 1,
        Threshold = 2,
        Intelligibility = 3,
        Language = 4,
    }
}
