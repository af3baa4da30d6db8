/*
 * Contract that removes a risk indicator identified only by its ID, blocking or awaitable with a
 * cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Deletes a risk indicator.
    /// </summary>
    public interface IDeleteRiskIndicatorDataAccessService
    {
        void DeleteRiskIndicator(Guid riskIndicatorId);
        Task DeleteRiskIndicatorAsync(Guid riskIndicatorId, CancellationToken cancellationToken);
    }
}
