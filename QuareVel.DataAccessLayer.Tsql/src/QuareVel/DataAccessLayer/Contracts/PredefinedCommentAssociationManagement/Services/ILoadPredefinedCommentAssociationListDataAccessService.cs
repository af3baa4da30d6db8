/*
 * Contract for fetching the predefined comment associations of several references in one call,
 * blocking or awaitable.
 */
using QuareVel.CommentManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services
{
    /// <summary>
    /// Loads the predefined comment associations of references.
    /// </summary>
    public interface ILoadPredefinedCommentAssociationListDataAccessService
    {
        IEnumerable<PredefinedCommentAssociation> LoadByReferenceIds(IEnumerable<Guid> referenceIds);
        /// <summary>
        /// The awaitable form takes a token that lets the caller cancel the fetch.
        /// </summary>
        Task<IEnumerable<PredefinedCommentAssociation>> LoadByReferenceIdsAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken);
    }
}
