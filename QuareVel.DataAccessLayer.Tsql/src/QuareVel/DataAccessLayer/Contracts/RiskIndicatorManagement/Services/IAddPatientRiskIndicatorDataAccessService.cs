/*
 * Contract that stores a patient's risk indicator, with a blocking variant and an awaitable
 * variant that take the same PatientRiskIndicator plus a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Adds a risk indicator of a patient.
    /// </summary>
    public interface IAddPatientRiskIndicatorDataAccessService
    {
        void AddPatientRiskIndicator(PatientRiskIndicator patientRiskIndicator);
        Task AddPatientRiskIndicatorAsync(PatientRiskIndicator patientRiskIndicator, CancellationToken cancellationToken);
    }
}
