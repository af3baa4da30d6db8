/*
 * Contract that stores a new risk indicator, with a blocking method and an awaitable method that
 * also accepts a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Adds a risk indicator.
    /// </summary>
    public interface IAddRiskIndicatorDataAccessService
    {
        void AddRiskIndicator(RiskIndicator riskIndicator);
        Task AddRiskIndicatorAsync(RiskIndicator riskIndicator, CancellationToken cancellationToken);
    }
}
