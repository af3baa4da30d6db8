/*
 * Supplies the fixed set of 13 cultures offered for QLink. The constructor turns each tag into a
 * CultureInfo once, Get returns that same list on every call, and IsSupportedCulture checks a code
 * against the tags themselves.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement.LanguageProviders
{
    /// <inheritdoc cref="IProvideApplicationCultureInformationService" />
    internal class QLinkLanguageProviderService : IProvideApplicationCultureInformationService
    {
        #region Private Fields

        /// <summary>
        /// Culture information list that is supported by QLink.
        /// </summary>
        private readonly List<CultureInfo> _applicationCultureInfoList;

        /// <summary>
        /// IETF language tag of the supported cultures. 
        /// </summary>
        private readonly IEnumerable<string> _supportedCultureCodes = new List<string>
        {
            "en",
            "de",
            "es",
            "fr",
            "it",
            "uk",
            "ru",
            "ja",
            "hu",
            "pl",
            "et",
            "pt",
            "kk"
        };

        #endregion

        #region CTOR

        /// <inheritdoc />
        public QLinkLanguageProviderService()
        {
            // The list is filled in tag order, but the language list built from it is sorted by
            // native name, so this order does not decide what that list shows.
            _applicationCultureInfoList = new List<CultureInfo>();
      
            foreach(var item in _supportedCultureCodes)
            {
                if(string.IsNullOrWhiteSpace(item))
                    continue;

                // An unknown tag makes this throw, and then the service cannot be constructed.
                _applicationCultureInfoList.Add(new CultureInfo(item));
            }
        }

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public IEnumerable<CultureInfo> Get()
        {
            return _applicationCultureInfoList;
        }

        /// <inheritdoc />
        public bool IsSupportedCulture(string cultureCode)
        {
            // Ordinal comparison: "uk" matches, while "UK" or "uk-UA" return false.
            return _supportedCultureCodes.Contains(cultureCode);
        }

        #endregion
    }
}
