/*
 * Contract that renders a summary string from a risk indicator's translations in a given language.
 */
using QuareVel.Dto.RiskIndicatorManagement;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface IProvideRiskIndicatorSummaryService
{
    string Get(DtoRiskIndicatorTranslations riskIndicatorTranslation, string language);
}
