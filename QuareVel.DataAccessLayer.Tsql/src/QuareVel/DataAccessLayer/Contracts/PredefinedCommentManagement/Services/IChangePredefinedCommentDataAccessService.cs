using QuareVel.CommentManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentManagement.Services
{
    /// <summary>
    /// Changes predefined comments.
    /// </summary>
    public interface IChangePredefinedCommentDataAccessService
    {
        /// <summary>
        /// Blocking counterpart of ChangeCommentAsync. The comment passed in holds the new state.
        /// </summary>
        void ChangeComment(PredefinedComment comment);
        Task ChangeCommentAsync(PredefinedComment comment, CancellationToken cancellationToken);
    }
}
