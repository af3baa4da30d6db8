/*
 * Supplies the fixed set of nine cultures offered for AlgoLink, built into CultureInfo objects
 * once in the constructor. Get hands back that same list each time, and IsSupportedCulture looks a
 * code up in the raw tag list.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuareVel.ANNA.Services.Services.ApplicationManagement.LanguageProviders
{
    /// <inheritdoc cref="IProvideApplicationCultureInformationService" />
    internal class AlgoLinkLanguageProviderService : IProvideApplicationCultureInformationService
    {
        #region Private Fields

        /// <summary>
        /// Culture information list that is supported by AlgoLink.
        /// </summary>
        private readonly List<CultureInfo> _applicationCultureInfoList;

        /// <summary>
        /// IETF language tag of the supported cultures.
        /// </summary>
        private readonly IEnumerable<string> _supportedCultureCodes = new List<string>
        {
            "en",
            "es",
            "fr",
            "it",
            "de",
            "nl",
            "pl",
            "ru",
            "ja"
        };

        #endregion

        #region CTOR

        /// <inheritdoc />
        public AlgoLinkLanguageProviderService()
        {
            _applicationCultureInfoList = new List<CultureInfo>();
      
            // Blank tags are skipped, so the built list can hold fewer entries than the tag list,
            // while IsSupportedCulture still compares against every tag.
            foreach(var item in _supportedCultureCodes)
            {
                if(string.IsNullOrWhiteSpace(item))
                    continue;

                // Tags must be names the runtime knows; otherwise this constructor throws and the
                // service cannot be created.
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
            // The match is exact and case-sensitive: "ja" is supported, "ja-JP" is not.
            return _supportedCultureCodes.Contains(cultureCode);
        }

        #endregion
    }
}
