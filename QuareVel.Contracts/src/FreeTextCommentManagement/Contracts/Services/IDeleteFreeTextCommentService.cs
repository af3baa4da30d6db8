/*
 * Declares deleting free text comments either by their own id or by a reference id. Each comes as
 * a blocking and a cancellable task form returning a deleted flag plus a nullable Guid.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.FreeTextCommentManagement.Contracts.Services;

public interface IDeleteFreeTextCommentService
{
    (bool isItemDeleted, Guid? freeTextCommentId) Delete(Guid freeTextCommentId);
    Task<(bool isItemDeleted, Guid? freeTextCommentId)> DeleteAsync(Guid freeTextCommentId, CancellationToken cancellationToken);

    (bool isItemDeleted, Guid? referenceId) DeleteByReferenceId(Guid referenceId);
    Task<(bool isItemDeleted, Guid? referenceId)> DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken);
}
