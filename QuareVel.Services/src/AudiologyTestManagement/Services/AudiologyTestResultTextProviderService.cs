using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;

namespace QuareVel.AudiologyTestManagement.Services
{
    /// <summary>
    /// Provides test result text
    /// </summary>
    internal class AudiologyTestResultTextProviderService
        : IProvideAudiologyTestResultTextService
    {
        #region Fields

        /// <summary>
        /// Common test result translation based on test result. This dictionary is here for optimization purposes - 
        /// when there are hundreds of rules we do not want to compare strings, so we cache the test result keys 
        /// (instead of using localized information from resource manager)
        /// </summary>
        private readonly Dictionary<AudiologyTestResult, string> _commonTestResultNames
            = new Dictionary<AudiologyTestResult, string>()
            {
                { AudiologyTestResult.Pass, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Pass"  },
                { AudiologyTestResult.Refer, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Refer"  },
                { AudiologyTestResult.Incomplete, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete"  },
                { AudiologyTestResult.Pass_Previous, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Pass"  },
                { AudiologyTestResult.Refer_Previous, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Refer"  },
                { AudiologyTestResult.Incomplete_Previous, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete"  },
                { AudiologyTestResult.Inconsistent, "QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete"  }
            };

        /// <summary>
        /// Resource manager used for formatting of the keys
        /// </summary>
        private readonly ResourceManager _commonAudiologyTestNameResourceManager;
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="AudiologyTestResultTextProviderService"/>.
        /// </summary>
        public AudiologyTestResultTextProviderService()
        {
            // Fails at construction if the model resources are not available, so Get never runs
            // without a resource manager.
            _commonAudiologyTestNameResourceManager = ModelResources.ResourceManager
                                                      ?? throw new InvalidOperationException();
        }
        #endregion

        #region Implementation of IProvideAudiologyTestResultTextService
        /// <summary>
        /// Returns a text describing an audiology test result
        /// </summary>
        /// <param name="audiologyTestResult">Audiology test result</param>
        /// <param name="cultureInfo">Information about used culture. If not set, the current UI culture is used.</param>
        /// <returns>Test result text</returns>
        public string Get(AudiologyTestResult audiologyTestResult, CultureInfo cultureInfo = null)
        {
            // Previous-result values and Inconsistent map to the same keys as the current results:
            // Pass_Previous reads as Pass, and Inconsistent reads as Incomplete.
            bool successfulCommonTestTypeGet = _commonTestResultNames.TryGetValue(audiologyTestResult, out string resourceKey);
            
            // A null culture lets the resource manager use the current UI culture.
            if (successfulCommonTestTypeGet && !string.IsNullOrEmpty(resourceKey))
                return _commonAudiologyTestNameResourceManager.GetString(resourceKey, cultureInfo);

            // Results without an entry in the table give null rather than an exception.
            return null;
        }

        #endregion
    }
}
