/*
 * Deletes a free-text comment keyed by an audiology test information id, sync or async, returning
 * an unnamed bool and nullable Guid pair.
 */
namespace QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest.PatientAudiologyTestComment
{
    public interface IDeletePatientAudiologyTestFreeTextCommentService
    {
        (bool, Guid?) DeletePatientAudiologyTestFreeTextComment(
            Guid audiologyTestInformationId);

        Task<(bool, Guid?)> DeletePatientAudiologyTestFreeTextCommentAsync(
            Guid audiologyTestInformationId,
            CancellationToken cancellationToken);
    }
}
