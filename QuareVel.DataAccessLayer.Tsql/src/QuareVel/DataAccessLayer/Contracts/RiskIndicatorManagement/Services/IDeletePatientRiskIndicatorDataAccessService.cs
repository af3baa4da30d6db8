/*
 * Contract that removes patient risk indicators, either for one pair of risk indicator and patient
 * or for all entries of one patient.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Deletes risk indicators of patients.
    /// </summary>
    public interface IDeletePatientRiskIndicatorDataAccessService
    {
        void DeletePatientRiskIndicator(Guid riskIndicatorId, Guid patientId);
        Task DeletePatientRiskIndicatorAsync(Guid riskIndicatorId, Guid patientId, CancellationToken cancellationToken);

        /// <summary>
        /// Keyed by the patient ID alone, unlike the pair-keyed methods above.
        /// </summary>
        void DeletePatientRiskIndicatorByPatientId(Guid patientId);
        Task DeletePatientRiskIndicatorByPatientIdAsync(Guid patientId, CancellationToken cancellationToken);
    }
}
