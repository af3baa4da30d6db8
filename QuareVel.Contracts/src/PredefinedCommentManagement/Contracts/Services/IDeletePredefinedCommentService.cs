/*
 * Deletes one predefined comment by id, sync or cancellable async, returning an unnamed bool with
 * a nullable Guid.
 */
namespace QuareVel.PredefinedCommentManagement.Contracts.Services;

public interface IDeletePredefinedCommentService
{
    (bool, Guid?) DeleteComment(Guid predefinedCommentId);

    Task<(bool, Guid?)> DeleteCommentAsync(
        Guid predefinedCommentId,
        CancellationToken cancellationToken);
}
