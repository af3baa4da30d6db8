/*
 * Contract for deleting a predefined comment by its id, blocking or awaitable.
 */
namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services
{
    /// <summary>
    /// Deletes predefined comments.
    /// </summary>
    public interface IDeletePredefinedCommentDataAccessService
    {
        void DeleteComment(Guid commentId);
        /// <summary>
        /// Awaitable counterpart that takes a cancellation token.
        /// </summary>
        Task DeleteCommentAsync(Guid commentId, CancellationToken cancellationToken);
    }
}
