/*
 * Supplies the fixed set of cultures offered for AccuLink. The constructor turns 20 language tags
 * into CultureInfo objects once, and every Get call returns that same list instance.
 * IsSupportedCulture checks a code against the raw tag list, not the built cultures.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement.LanguageProviders
{
    /// <inheritdoc cref="IProvideApplicationCultureInformationService" />
    public class AccuLinkLanguageProviderService : IProvideApplicationCultureInformationService
    {
        #region Private Fields

        /// <summary>
        /// Culture information list that is supported by AccuLink.
        /// </summary>
        private readonly List<CultureInfo> _applicationCultureInfoList;

        /// <summary>
        /// IETF language tag of the supported cultures.
        /// </summary>
        private readonly IEnumerable<string> _supportedCultureCodes = new List<string>
        {
            "en",
            "ar",
            "da",
            "de",
            "es",
            "el-GR",
            "fa",
            "fi",
            "fr",
            "hu",
            "it",
            "ja",
            "nl",
            "pl",
            "pt",
            "ro",
            "ru",
            "sv",
            "tr",
            "zh-Hans"
        };

        #endregion

        #region CTOR

        /// <inheritdoc />
        public AccuLinkLanguageProviderService()
        {
            // new CultureInfo throws CultureNotFoundException for a tag the runtime does not know,
            // so one bad entry makes construction of the whole service fail.
            _applicationCultureInfoList = new List<CultureInfo>();
      
            foreach(var item in _supportedCultureCodes)
            {
                if(string.IsNullOrWhiteSpace(item))
                    continue;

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
            // Contains on a string list uses ordinal, case-sensitive equality, so "en" matches but
            // "EN" or "en-US" does not.
            return _supportedCultureCodes.Contains(cultureCode);
        }

        #endregion
    }
}
