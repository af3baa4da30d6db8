/*
 * Returns Language.Database as it is, with no filtering or ordering applied.
 */
using System.Collections.Generic;

namespace QuareVel.Internationalization
{
    internal class LanguageListProviderService : IProvideLanguageListService
    {
        #region Methods

        public IEnumerable<Language> Get() =>
            Language.Database;

        #endregion Methods
    }
}
