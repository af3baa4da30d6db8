/*
 * Declares how a new free text comment is stored, blocking or asynchronously with cancellation.
 */
using QuareVel.CommentManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.FreeTextCommentManagement.Services
{
    /// <summary>
    /// Stores new free text comments.
    /// </summary>
    public interface IAddFreeTextCommentDataAccessService
    {
        /// <summary>
        /// Takes the complete comment model and returns nothing.
        /// </summary>
        void Add(FreeTextComment freeTextComment);
        Task AddAsync(FreeTextComment freeTextComment, CancellationToken cancellationToken);
    }
}
