/*
 * Int language codes; German, Italian, French, Spanish and Russian hold the same values as in
 * SunLanguageId, e.g. 25701 in both.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Match
{
    public enum MatchLanguageId : int
    {
        LanguageDe = 25701,
        LanguageEn = 25966,
        LanguageEs = 25971,
        LanguageFr = 26226,
        LanguageIt = 26996,
        LanguageRu = 29301,
        LanguageTr = 29810,
        LanguageSl = 29548,        
    }
}
