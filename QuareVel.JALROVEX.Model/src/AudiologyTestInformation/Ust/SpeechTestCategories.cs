/*
 * Speech test categories numbered 1 to 8; with no zero member, a default value matches none of
 * them.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Ust
{
    public enum SpeechTestCategories
    {
        Standard = 1,
        Hsm = 2,
        Dichotic = 3,
        UsSpondees = 4,
        UsWordlist = 5,
        UstLivespeech = 6,
        UstCdplayer = 7,
        UstDutchNvaTest = 8,
    }
}
