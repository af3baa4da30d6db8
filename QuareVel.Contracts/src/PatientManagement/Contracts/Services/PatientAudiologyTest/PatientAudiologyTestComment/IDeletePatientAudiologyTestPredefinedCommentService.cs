/*
 * Same shape as the free-text variant, but for predefined comments: keyed by audiology test
 * information id and returning a bool with a nullable Guid.
 */
namespace QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest.PatientAudiologyTestComment
{
    public interface IDeletePatientAudiologyTestPredefinedCommentService
    {
        (bool, Guid?) DeletePatientAudiologyTestPredefinedComment(
            Guid audiologyTestInformationId);

        Task<(bool, Guid?)> DeletePatientAudiologyTestPredefinedCommentAsync(
            Guid audiologyTestInformationId,
            CancellationToken cancellationToken);
    }
}
