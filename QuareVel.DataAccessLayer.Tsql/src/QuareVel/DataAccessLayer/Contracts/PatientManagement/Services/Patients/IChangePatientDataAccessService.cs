/*
 * Defines a synchronous and an asynchronous way to write the current values of a Patient to the
 * data store.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.Patients
{
    /// <summary>
    /// Changes a patient.
    /// </summary>
    public interface IChangePatientDataAccessService
    {
        void Change(Patient patient);
        /// <summary>
        /// The token lets callers cancel the pending change.
        /// </summary>
        Task ChangeAsync(Patient patient, CancellationToken cancellationToken);
    }
}
