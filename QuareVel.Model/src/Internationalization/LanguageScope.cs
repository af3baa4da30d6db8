/*
 * Language scope kinds implicitly numbered 0 to 4, with Collective first.
 */
namespace QuareVel.Internationalization
{
    public enum LanguageScope
    {
        Collective,
        Individual,
        Local,
        MacroLanguage,
        Special
    }
}
