/*
 * Deletes screening information keyed by patient id rather than by its own id, sync or async,
 * returning a bool with a nullable Guid.
 */
namespace QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation
{
    public interface IDeletePatientScreeningInformationService
    {
        (bool, Guid?) DeletePatientScreeningInformation(Guid patientId);

        Task<(bool, Guid?)> DeletePatientScreeningInformationAsync(
            Guid patientId,
            CancellationToken cancellationToken);
    }
}
