/*
 * Adds or updates a PredefinedComment together with a string-to-string dictionary of comment
 * texts, sync or async, returning a bool with a nullable Guid.
 */
using QuareVel.CommentManagement.Model;

namespace QuareVel.PredefinedCommentManagement.Contracts.Services;

/// <summary>
/// The texts travel beside the comment rather than on it, so every add or update call has to supply
/// both.
/// </summary>
public interface ISavePredefinedCommentService
{
    (bool, Guid?) AddPredefinedComment(
        PredefinedComment comment,
        Dictionary<string, string> commentTexts);

    Task<(bool, Guid?)> AddPredefinedCommentAsync(
        PredefinedComment comment,
        Dictionary<string, string> commentTexts,
        CancellationToken cancellationToken);

    (bool, Guid?) UpdatePredefinedComment(
        PredefinedComment comment,
        Dictionary<string, string> commentTexts);

    Task<(bool, Guid?)> UpdatePredefinedCommentAsync(
        PredefinedComment comment,
        Dictionary<string, string> commentTexts,
        CancellationToken cancellationToken);
}
