/*
 * Renders a DtoPredefinedCommentTranslations as one summary string in the given language.
 */
using QuareVel.Dto.PredefinedCommentManagement;

namespace QuareVel.PredefinedCommentManagement.Contracts.Services;

public interface IProvidePredefinedCommentSummaryService
{
    string Get(DtoPredefinedCommentTranslations predefinedComment, string language);
}
