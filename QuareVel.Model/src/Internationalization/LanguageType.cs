/*
 * Language type kinds implicitly numbered 0 to 5, with Ancient first.
 */
namespace QuareVel.Internationalization
{
    public enum LanguageType
    {
        Ancient,
        Constructed,
        Extinct,
        Historical,
        Living,
        Special
    }
}
