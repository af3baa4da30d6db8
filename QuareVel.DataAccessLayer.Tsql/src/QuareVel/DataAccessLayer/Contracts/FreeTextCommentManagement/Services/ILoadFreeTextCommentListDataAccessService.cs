/*
 * Declares how free text comments are loaded, all or by reference IDs, blocking or asynchronously
 * with cancellation.
 */
using QuareVel.CommentManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services
{
    /// <summary>
    /// Loads free text comments, all or by reference.
    /// </summary>
    public interface ILoadFreeTextCommentListDataAccessService
    {
        IEnumerable<FreeTextComment> LoadFreeTextComments();
        Task<IEnumerable<FreeTextComment>> LoadFreeTextCommentsAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Accepts many reference IDs in one call and returns their comments as one flat sequence.
        /// </summary>
        IEnumerable<FreeTextComment> LoadFreeTextCommentsByReferenceIds(IEnumerable<Guid> referenceIds);
        Task<IEnumerable<FreeTextComment>> LoadFreeTextCommentsByReferenceIdsAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken);
    }
}
