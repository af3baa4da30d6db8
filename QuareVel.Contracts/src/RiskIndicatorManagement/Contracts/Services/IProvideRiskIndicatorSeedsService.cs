/*
 * Contract for seed risk indicators: their ids, and for each id a code plus a name and a
 * description for a given culture, each of which may be null.
 */
using System.Globalization;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface IProvideRiskIndicatorSeedsService
{
    IEnumerable<Guid> Get();
    
    string? GetNameTranslation(Guid riskIndicatorId, CultureInfo cultureInfo);

    string? GetDescriptionTranslation(Guid riskIndicatorId, CultureInfo cultureInfo);
    
    string? GetCode(Guid riskIndicatorId);
}
