/*
 * Declares deleting a patient and all related items by patient id, in blocking and cancellable
 * forms that return a deleted flag and a nullable Guid.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IDeletePatientService
{
    (bool isItemDeleted, Guid? patientId) DeletePatientAndAllItems(Guid patientId);
    Task<(bool isItemDeleted, Guid? patientId)> DeletePatientAndAllItemsAsync(Guid patientId, CancellationToken cancellationToken);    
}
