using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.PatientAudiologyTest.PatientAudiologyTestComment
{
    /// <summary>
    /// Deletes the free text comments of an audiology test.
    /// </summary>
    public interface IDeletePatientAudiologyTestFreeTextCommentDataAccessService
    {
        void DeletePatientAudiologyTestFreeTextComment(Guid audiologyTestInformationId);
        Task DeletePatientAudiologyTestFreeTextCommentAsync(Guid audiologyTestInformationId, CancellationToken cancellationToken);
    }
}
