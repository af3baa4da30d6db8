/*
 * Loads predefined comment associations for many reference ids at once, sync or async, inside a
 * DtoBusinessResultEntities wrapper.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;

namespace QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;

public interface ILoadPredefinedCommentAssociationListService
{
    DtoBusinessResultEntities<PredefinedCommentAssociation> LoadByReferenceIds(IEnumerable<Guid> referenceIds);
        
    Task<DtoBusinessResultEntities<PredefinedCommentAssociation>> LoadByReferenceIdsAsync(
        IEnumerable<Guid> referenceIds,
        CancellationToken cancellationToken);
}
