namespace QuareVel.Culture.Contracts.Services;

public interface ICultureAwareDictionaryService
{
    /// <summary>
    /// Looks up the value for the culture, then for its parent cultures, then for the fallback
    /// culture and its parents. isAccepted may reject a found value, and the search goes on.
    /// </summary>
    bool TryGetValue<T>(in IDictionary<string, T> map, string cultureName, out T value, string fallbackCultureName = null, Func<T, bool> isAccepted = null);
}
