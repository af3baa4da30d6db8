/*
 * Contract that adds a PredefinedTagAssociation, synchronously or asynchronously with
 * cancellation, returning a DtoBusinessEntity.
 */
using QuareVel.Dto;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;

public interface IAddPredefinedTagAssociationService
{
    DtoBusinessEntity Add(PredefinedTagAssociation predefinedTagAssociation);

    Task<DtoBusinessEntity> AddAsync(PredefinedTagAssociation predefinedTagAssociation, CancellationToken cancellationToken);
}
