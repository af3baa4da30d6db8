/*
 * Defines a synchronous and an asynchronous way to store the screening information of a patient.
 */
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Adds the screening information of a patient.
    /// </summary>
    public interface IAddPatientScreeningInformationDataAccessService
    {
        /// <summary>
        /// The type is written in full because, inside a namespace ending in
        /// PatientScreeningInformation, the short name would resolve to that namespace and not to
        /// the model class.
        /// </summary>
        void AddPatientScreeningInformation(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation);
        Task AddPatientScreeningInformationAsync(QuareVel.PatientManagement.Model.PatientScreeningInformation patientScreeningInformation, CancellationToken cancellationToken);
    }
}
