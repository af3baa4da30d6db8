/*
 * Declares building one string from a FreeTextComment plus its patient and audiology test
 * information; only a blocking form exists.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.CommentManagement.Model;
using QuareVel.Dto.PatientManagement;

namespace QuareVel.FreeTextCommentManagement.Contracts.Services;

public interface IProvideFreeTextCommentSummaryService
{
    string Get(FreeTextComment freeTextComment, DtoPatientInformation dtoPatientInformation, AudiologyTestInformation audiologyTestInformation);
}
