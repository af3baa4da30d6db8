/*
 * Deletes an audiology test by its information id, sync or async, returning an unnamed bool and
 * nullable Guid pair.
 */
namespace QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;

public interface IDeletePatientAudiologyTestService
{
    (bool, Guid?) DeletePatientAudiologyTestAndAllItems(Guid audiologyTestInformationId);

    Task<(bool, Guid?)> DeletePatientAudiologyTestAndAllItemsAsync(
        Guid audiologyTestInformationId,
        CancellationToken cancellationToken);
}
