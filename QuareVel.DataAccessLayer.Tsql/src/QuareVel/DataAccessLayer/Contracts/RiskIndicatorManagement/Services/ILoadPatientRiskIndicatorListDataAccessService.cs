/*
 * Contract that loads patient risk indicators in bulk, filtered either by a set of risk indicator
 * IDs or by a set of patient IDs, each in blocking and awaitable form.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Loads risk indicators of patients.
    /// </summary>
    public interface ILoadPatientRiskIndicatorListDataAccessService
    {
        IEnumerable<PatientRiskIndicator> LoadPatientRiskIndicatorsByRiskIndicatorIds(IEnumerable<Guid> riskIndicatorIds);
        Task<IEnumerable<PatientRiskIndicator>> LoadPatientRiskIndicatorsByRiskIndicatorIdsAsync(IEnumerable<Guid> riskIndicatorIds, CancellationToken cancellationToken);

        /// <summary>
        /// Same return type as the lookup by risk indicator IDs; only the filtering key differs.
        /// </summary>
        IEnumerable<PatientRiskIndicator> LoadPatientRiskIndicatorsByPatientIds(IEnumerable<Guid> patientIds);
        Task<IEnumerable<PatientRiskIndicator>> LoadPatientRiskIndicatorsByPatientIdsAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
