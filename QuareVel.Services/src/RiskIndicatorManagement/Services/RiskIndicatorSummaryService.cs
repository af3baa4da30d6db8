using System;
using System.Text;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Contracts.Services;

/// <summary>
/// Patient risk indicator summary service namespace.
/// </summary>
namespace QuareVel.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Risk indicator summary service class definition.
    /// </summary>
    /// <seealso cref="QuareVel.RiskIndicatorManagement.Contracts.Services.IProvideRiskIndicatorSummaryService" />
    internal class RiskIndicatorSummaryService : IProvideRiskIndicatorSummaryService
    {
        #region Private Fields

        private readonly IProvideStringPrefixFactoryService _stringPrefixFactoryService;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskIndicatorSummaryService" /> class.
        /// </summary>
        /// <param name="stringPrefixFactoryService">The string prefix factory service.</param>
        public RiskIndicatorSummaryService(
            IProvideStringPrefixFactoryService stringPrefixFactoryService)
        {
            _stringPrefixFactoryService = stringPrefixFactoryService
                ?? throw new ArgumentNullException(nameof(stringPrefixFactoryService));
        }

        #endregion Public Constructors

        #region IProvideRiskIndicatorSummaryService Members

        /// <summary>
        /// Gets summary string of the risk indicator.
        /// </summary>
        /// <param name="riskIndicatorTranslation">The risk indicator translation.</param>
        /// <param name="language">The language of interest.</param>
        /// <returns>
        /// Summary string of the risk indicator.
        /// </returns>
        public string Get(DtoRiskIndicatorTranslations riskIndicatorTranslation, string language)
        {
            if (riskIndicatorTranslation == null)
            {
                throw new ArgumentNullException(nameof(riskIndicatorTranslation));
            }

            // A fresh prefix service per call keeps separator state from leaking between
            // summaries.
            var stringPrefixService = _stringPrefixFactoryService.Create();

            var resultBuilder = new StringBuilder();

            // risk indicator
            if (riskIndicatorTranslation.RiskIndicator?.Id != null)
            {
                resultBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.InternalId}: {riskIndicatorTranslation.RiskIndicator.Id}");
            }
            // The name is shown only for an exact key match on language; no fallback culture is
            // tried, and a blank language omits the name entirely.
            if (!string.IsNullOrWhiteSpace(language))
            {
                if (riskIndicatorTranslation.NameTranslations?.TryGetValue(language, out var localization) == true)
                {
                    resultBuilder.Append($"{stringPrefixService.Get()}{FieldLabelResources.RiskIndicator_RiskFactor}: {localization}");
                }
            }

            // Empty string when neither the Id nor a matching name is available.
            return resultBuilder.ToString();
        }

        #endregion IProvideRiskIndicatorSummaryService Members
    }
}
