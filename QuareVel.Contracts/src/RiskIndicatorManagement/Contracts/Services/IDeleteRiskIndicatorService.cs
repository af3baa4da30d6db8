/*
 * Contract that deletes a risk indicator by id, synchronously or asynchronously, returning a bool
 * and a nullable Guid.
 */
namespace QuareVel.RiskIndicatorManagement.Contracts.Services;

public interface IDeleteRiskIndicatorService
{
    (bool, Guid?) DeleteRiskIndicator(Guid riskIndicatorId);

    Task<(bool, Guid?)> DeleteRiskIndicatorAsync(Guid riskIndicatorId, CancellationToken cancellationToken);
}
