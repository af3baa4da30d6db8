/*
 * Contract for storing a new predefined comment, blocking or awaitable.
 */
using QuareVel.CommentManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services
{
    /// <summary>
    /// Stores new predefined comments.
    /// </summary>
    public interface IAddPredefinedCommentDataAccessService
    {
        void AddComment(PredefinedComment comment);
        /// <summary>
        /// The token lets callers cancel the pending store.
        /// </summary>
        Task AddCommentAsync(PredefinedComment comment, CancellationToken cancellationToken);
    }
}
