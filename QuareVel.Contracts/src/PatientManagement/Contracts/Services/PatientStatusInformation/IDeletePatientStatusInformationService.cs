/*
 * Deletes status information keyed by patient id, sync or cancellable async, returning an unnamed
 * bool with a nullable Guid.
 */
namespace QuareVel.PatientManagement.Contracts.Services.PatientStatusInformation
{
    public interface IDeletePatientStatusInformationService
    {
        (bool, Guid?) DeletePatientStatusInformation(Guid patientId);

        Task<(bool, Guid?)> DeletePatientStatusInformationAsync(
            Guid patientId,
            CancellationToken cancellationToken);
    }
}
