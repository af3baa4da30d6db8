/*
 * Contract for loading predefined comments either by an active-only flag or by a set of ids, each
 * in blocking and awaitable form.
 */
using QuareVel.CommentManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services
{
    /// <summary>
    /// Loads predefined comments, the active ones or by ID.
    /// </summary>
    public interface ILoadPredefinedCommentListDataAccessService
    {
        IEnumerable<PredefinedComment> LoadPredefinedComments(bool loadActiveCommentsOnly);
        Task<IEnumerable<PredefinedComment>> LoadPredefinedCommentsAsync(bool loadActiveCommentsOnly, CancellationToken cancellationToken);
        /// <summary>
        /// The overload is chosen by argument type, so passing a sequence of ids selects by id
        /// instead of by the flag.
        /// </summary>
        IEnumerable<PredefinedComment> LoadPredefinedComments(IEnumerable<Guid> predefinedCommentIds);
        Task<IEnumerable<PredefinedComment>> LoadPredefinedCommentsAsync(IEnumerable<Guid> predefinedCommentIds, CancellationToken cancellationToken);
    }
}
