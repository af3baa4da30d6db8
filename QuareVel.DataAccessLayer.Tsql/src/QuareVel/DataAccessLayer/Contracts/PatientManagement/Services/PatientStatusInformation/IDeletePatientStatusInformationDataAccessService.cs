/*
 * A blocking and an awaitable delete of a patient's status information, selected by patient ID
 * rather than by the ID of a status record.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientStatusInformation
{
    /// <summary>
    /// Deletes the status information of a patient.
    /// </summary>
    public interface IDeletePatientStatusInformationDataAccessService
    {
        void DeletePatientStatusInformation(Guid patientId);
        Task DeletePatientStatusInformationAsync(Guid patientId, CancellationToken cancellationToken);
    }
}
