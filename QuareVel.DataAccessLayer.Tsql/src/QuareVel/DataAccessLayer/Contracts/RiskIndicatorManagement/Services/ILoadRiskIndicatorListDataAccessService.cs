/*
 * Contract that loads risk indicators, either as a list optionally limited to active ones or as a
 * single one by its ID.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Loads risk indicators.
    /// </summary>
    public interface ILoadRiskIndicatorListDataAccessService
    {
        IEnumerable<RiskIndicator> LoadRiskIndicators(bool loadActiveRisksOnly);
        Task<IEnumerable<RiskIndicator>> LoadRiskIndicatorsAsync(bool loadActiveRisksOnly, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a non-nullable RiskIndicator, so the return type gives no way to signal a
        /// missing ID.
        /// </summary>
        RiskIndicator LoadRiskIndicator(Guid riskIndicatorId);
        Task<RiskIndicator> LoadRiskIndicatorAsync(Guid riskIndicatorId, CancellationToken cancellationToken);
    }
}
