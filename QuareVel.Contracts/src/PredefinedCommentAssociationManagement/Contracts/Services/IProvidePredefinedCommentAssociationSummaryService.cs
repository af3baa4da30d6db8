/*
 * Builds one summary string from an association, its comment translations, patient information, an
 * audiology test and a language string, drawing on four model areas.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;

namespace QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;

public interface IProvidePredefinedCommentAssociationSummaryService
{
    string Get(
        PredefinedCommentAssociation predefinedCommentAssociation,
        DtoPredefinedCommentTranslations predefinedCommentTranslation,
        DtoPatientInformation dtoPatientInformation,
        AudiologyTestInformation audiologyTest,
        string language);
}
