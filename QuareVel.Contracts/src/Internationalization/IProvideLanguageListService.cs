using System.Collections.Generic;

namespace QuareVel.Internationalization;

/// <summary>
/// Support for providing a list of available languages
/// </summary>
public interface IProvideLanguageListService
{
    /// <summary>
    /// Returns a list of languages that are available in the system
    /// </summary>
    IEnumerable<Language> Get();
}
