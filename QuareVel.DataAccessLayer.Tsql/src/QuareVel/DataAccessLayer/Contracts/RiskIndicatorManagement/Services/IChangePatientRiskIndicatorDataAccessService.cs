/*
 * Contract that updates a stored patient risk indicator from the given PatientRiskIndicator,
 * either blocking or awaitable with a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.RiskIndicatorManagement.Services
{
    /// <summary>
    /// Changes a risk indicator of a patient.
    /// </summary>
    public interface IChangePatientRiskIndicatorDataAccessService
    {
        void ChangePatientRiskIndicator(PatientRiskIndicator patientRiskIndicator);
        Task ChangePatientRiskIndicatorAsync(PatientRiskIndicator patientRiskIndicator, CancellationToken cancellationToken);
    }
}
