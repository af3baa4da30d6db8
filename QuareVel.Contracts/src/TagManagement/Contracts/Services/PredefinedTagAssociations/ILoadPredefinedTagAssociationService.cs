/*
 * Contract that loads PredefinedTagAssociation records for a set of ids, wrapped in
 * DtoBusinessResultEntities, synchronously or asynchronously.
 */
using QuareVel.Dto;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;

public interface ILoadPredefinedTagAssociationService
{
    DtoBusinessResultEntities<PredefinedTagAssociation> Load(IEnumerable<Guid> ids);

    Task<DtoBusinessResultEntities<PredefinedTagAssociation>> LoadAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken);
}
