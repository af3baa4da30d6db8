/*
 * Deletes predefined comment associations by their own id or by a reference id, each sync or
 * async, returning a bool with a nullable Guid.
 */
namespace QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;

public interface IDeletePredefinedCommentAssociationService
{
    (bool, Guid?) Delete(Guid predefinedCommentAssociationId);

    Task<(bool, Guid?)> DeleteAsync(
        Guid predefinedCommentAssociationId,
        CancellationToken cancellationToken);

    (bool, Guid?) DeleteByReferenceId(Guid referenceId);

    Task<(bool, Guid?)> DeleteByReferenceIdAsync(
        Guid referenceId,
        CancellationToken cancellationToken);
}
