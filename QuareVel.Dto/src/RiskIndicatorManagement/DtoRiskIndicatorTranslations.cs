using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.Dto.RiskIndicatorManagement
{
    /// <summary>
    /// Defines the relationship of a risk indicator to translations in multiple languages.
    /// </summary>
    public class DtoRiskIndicatorTranslations
    {
        /// <summary>
        /// The risk indicator.
        /// </summary>
        public RiskIndicator RiskIndicator { get; set; }

        /// <summary>
        /// The name translations of the risk indicator.
        /// </summary>
        public IDictionary<string, string> NameTranslations { get; set; }

        /// <summary>
        /// The descriptions translations of the risk indicator.
        /// </summary>
        public IDictionary<string, string> DescriptionTranslations { get; set; }
    }
}
