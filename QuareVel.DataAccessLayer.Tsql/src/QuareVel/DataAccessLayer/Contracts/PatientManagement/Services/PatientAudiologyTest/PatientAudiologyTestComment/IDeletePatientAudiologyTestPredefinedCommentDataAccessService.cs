/*
 * A blocking and an awaitable way to delete the predefined comment associations of one audiology
 * test, selected by its test information ID.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment
{
    /// <summary>
    /// Deletes the predefined comment associations of an audiology test.
    /// </summary>
    public interface IDeletePatientAudiologyTestPredefinedCommentDataAccessService
    {
        /// <summary>
        /// Returns nothing, so the caller cannot tell from the result whether any association
        /// existed.
        /// </summary>
        void DeletePatientAudiologyTestPredefinedComment(Guid audiologyTestInformationId);
        Task DeletePatientAudiologyTestPredefinedCommentAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken);
    }
}
