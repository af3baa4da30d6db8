/*
 * Contract that updates a stored risk indicator from the given RiskIndicator, as a blocking call
 * or an awaitable call with cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Changes a risk indicator.
    /// </summary>
    public interface IChangeRiskIndicatorDataAccessService
    {
        void ChangeRiskIndicator(RiskIndicator riskIndicator);
        Task ChangeRiskIndicatorAsync(RiskIndicator riskIndicator, CancellationToken cancellationToken);
    }
}
