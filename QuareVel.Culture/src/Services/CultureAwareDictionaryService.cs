using QuareVel.Culture.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QuareVel.Culture.Services {
    internal class CultureAwareDictionaryService : ICultureAwareDictionaryService {

        #region Private fields

        private readonly ILogger _logger;

        #endregion

        public CultureAwareDictionaryService(ILogFactoryService logFactoryService) {
            if(logFactoryService == null) {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            this._logger = logFactoryService.Create("PATH.Culture");
        }

        /// <summary>
        /// Lookup order is the requested culture, its parents up to the invariant culture, then the
        /// fallback culture and its parents, skipping any already visited.
        /// </summary>
        public bool TryGetValue<T>(in IDictionary<string, T> map, string cultureName, out T value, string fallbackCultureName = null, Func<T, bool> isAccepted = null) {
            if(map == null) {
                throw new ArgumentNullException(nameof(map));
            }
            if(cultureName == null) {
                throw new ArgumentNullException(nameof(cultureName));
            }

            // Cache for culture names that have been already checked
            var alreadyCheckedCultures = new HashSet<string>();

            // Fallback culture can be used only if explicitly requested and it's the first time we are using fallback culture
            bool firstTimeFallback = false;

            var culture = GetCultureInfo(cultureName);
            while (true) {

                // No more fallbacks, the specified value does not exist
                if(culture == null) {
                    // The fallback chain is tried at most once, so a second exhausted chain ends
                    // the search instead of looping.
                    if(!firstTimeFallback && !string.IsNullOrEmpty(fallbackCultureName)) {
                        firstTimeFallback = true;
                        culture = GetCultureInfo(fallbackCultureName);
                        continue;
                    }

                    value = default;
                    return false;
                }

                // Name of the current culture that is being checked for the specified value
                string currentCultureName = culture.Name;

                // Culture has already been checked, avoid cyclic fallback
                if(alreadyCheckedCultures.Contains(currentCultureName)) {
                    // An already visited name means the rest of this chain was covered too, so it
                    // is treated as exhausted, which hands over to the fallback or ends the
                    // search.
                    culture = null;
                    continue;
                }

                if(map.TryGetValue(currentCultureName, out T foundValue)) {
                    // A rejected value does not end the search; the parent culture is tried next,
                    // e.g. an empty "de-AT" entry falls back to "de".
                    if(isAccepted == null || isAccepted(foundValue)) {
                        // Found specified value for the specified culture (fallbacks included)
                        value = foundValue;
                        return true;
                    }
                }

                // Mark this culture as checked and retry with the fallback culture
                alreadyCheckedCultures.Add(currentCultureName);
                // The invariant culture is its own parent, so without the visited set this would
                // loop forever; its name is added once and the next pass stops there.
                culture = culture.Parent;
            }
        }

        /// <summary>
        /// Attempts to create <see cref="CultureInfo"/> from given culture name.
        /// On failure, this method logs error in terms of accessing resources and does not throw an exception.
        /// </summary>
        /// <param name="cultureName">Name of the provided culture</param>
        /// <returns>Object that represents specified culture name</returns>
        private CultureInfo GetCultureInfo(string cultureName) {
            try {
                var culture = new CultureInfo(cultureName);
                return culture;
            }
            catch(Exception e) when(e is CultureNotFoundException || e is ArgumentNullException) {
                // Unknown names are logged and mapped to null, so an invalid requested culture
                // moves straight to the fallback culture.
                this._logger.Error(e, $"No available {nameof(CultureInfo)} for culture \"{cultureName}\".");
                return null;
            }
        }
    }
}
