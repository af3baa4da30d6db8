/*
 * Defines how to evaluate the overall risk indicator for a set of patients in one call, returning
 * one DtoPatientOverallRiskIndicator sequence either synchronously or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Dto.RiskIndicatorManagement;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientRiskIndicators
{
    /// <summary>
    /// Evaluates the overall risk indicator state of patients.
    /// </summary>
    public interface IEvaluatePatientRiskIndicatorDataAccessService
    {
        /// <summary>
        /// Takes a batch of patient ids rather than a single id.
        /// </summary>
        IEnumerable<DtoPatientOverallRiskIndicator> Evaluate(IEnumerable<Guid> patientIds);
        Task<IEnumerable<DtoPatientOverallRiskIndicator>> EvaluateAsync(IEnumerable<Guid> patientIds, CancellationToken cancellationToken);
    }
}
