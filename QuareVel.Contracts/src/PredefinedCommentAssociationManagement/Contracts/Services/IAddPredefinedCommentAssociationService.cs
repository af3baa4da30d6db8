/*
 * Adds a PredefinedCommentAssociation, reporting through a DtoBusinessEntity, in sync and
 * cancellable async forms; the model comes from CommentManagement.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;

namespace QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;

public interface IAddPredefinedCommentAssociationService
{
    DtoBusinessEntity Add(PredefinedCommentAssociation predefinedCommentAssociation);

    Task<DtoBusinessEntity> AddAsync(
        PredefinedCommentAssociation predefinedCommentAssociation,
        CancellationToken cancellationToken);
}
