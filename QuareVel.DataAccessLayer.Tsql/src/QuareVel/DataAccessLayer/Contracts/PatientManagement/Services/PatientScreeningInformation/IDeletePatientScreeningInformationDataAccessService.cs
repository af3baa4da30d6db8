/*
 * Defines a synchronous and an asynchronous way to delete a patient's screening information, keyed
 * by the patient id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientScreeningInformation
{
    /// <summary>
    /// Deletes the screening information of a patient.
    /// </summary>
    public interface IDeletePatientScreeningInformationDataAccessService
    {
        void DeletePatientScreeningInformation(Guid patientId);
        /// <summary>
        /// The token lets callers cancel the pending delete.
        /// </summary>
        Task DeletePatientScreeningInformationAsync(Guid patientId, CancellationToken cancellationToken);
    }
}
