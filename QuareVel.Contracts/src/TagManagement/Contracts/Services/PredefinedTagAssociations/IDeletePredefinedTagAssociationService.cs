/*
 * Contract that deletes predefined tag associations by a reference id, returning a
 * DtoBusinessEntity, synchronously or asynchronously.
 */
using QuareVel.Dto;

namespace QuareVel.TagManagement.Contracts.Services.PredefinedTagAssociations;

public interface IDeletePredefinedTagAssociationService
{
    DtoBusinessEntity DeleteByReferenceId(Guid referenceId);

    Task<DtoBusinessEntity> DeleteByReferenceIdAsync(Guid referenceId, CancellationToken cancellationToken);
}
