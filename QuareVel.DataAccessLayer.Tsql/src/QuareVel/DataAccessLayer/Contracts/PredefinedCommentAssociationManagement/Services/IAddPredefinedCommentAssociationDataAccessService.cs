/*
 * A blocking and an awaitable add of one predefined comment association, taking the whole model
 * object rather than separate IDs.
 */
using QuareVel.CommentManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.PredefinedCommentAssociationManagement.Services
{
    /// <summary>
    /// Associates a predefined comment with a reference.
    /// </summary>
    public interface IAddPredefinedCommentAssociationDataAccessService
    {
        void Add(PredefinedCommentAssociation predefinedCommentAssociation);
        Task AddAsync(PredefinedCommentAssociation predefinedCommentAssociation, CancellationToken cancellationToken);
    }
}
