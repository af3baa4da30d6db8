/*
 * Defines a synchronous and an asynchronous way to delete the patient with a given Guid id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services
{
    /// <summary>
    /// Deletes a patient.
    /// </summary>
    public interface IDeletePatientDataAccessService
    {
        void DeletePatient(Guid patientId);
        /// <summary>
        /// The token lets callers cancel the pending delete.
        /// </summary>
        Task DeletePatientAsync(Guid patientId, CancellationToken cancellationToken);
    }
}
