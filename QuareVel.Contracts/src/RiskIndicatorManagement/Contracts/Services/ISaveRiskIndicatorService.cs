/*
 * Write contract for RiskIndicator entities. Adding always takes a dictionary of contents keyed by
 * string, each value a pair of strings; updating comes with or without that dictionary. Every
 * operation has a cancellable async form and returns a bool and a nullable Guid.
 */
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface ISaveRiskIndicatorService
{
    (bool, Guid?) AddRiskIndicator(RiskIndicator riskIndicator, Dictionary<string, Tuple<string, string>> riskIndicatorContents);

    Task<(bool, Guid?)> AddRiskIndicatorAsync(RiskIndicator riskIndicator, Dictionary<string, Tuple<string, string>> riskIndicatorContents, CancellationToken cancellationToken);

    (bool, Guid?) UpdateRiskIndicator(RiskIndicator riskIndicator);

    Task<(bool, Guid?)> UpdateRiskIndicatorAsync(RiskIndicator riskIndicator, CancellationToken cancellationToken);

    (bool, Guid?) UpdateRiskIndicator(RiskIndicator riskIndicator, Dictionary<string, Tuple<string, string>> riskIndicatorContents);

    Task<(bool, Guid?)> UpdateRiskIndicatorAsync(RiskIndicator riskIndicator, Dictionary<string, Tuple<string, string>> riskIndicatorContents, CancellationToken cancellationToken);
}
