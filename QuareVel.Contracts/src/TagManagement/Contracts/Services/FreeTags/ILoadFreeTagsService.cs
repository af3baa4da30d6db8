/*
 * Contract that loads FreeTag records for a set of reference ids, wrapped in
 * DtoBusinessResultEntities, in a synchronous and a cancellable async form.
 */
using QuareVel.Dto;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Services.FreeTags;

public interface ILoadFreeTagsService
{
    DtoBusinessResultEntities<FreeTag> LoadByReferenceIds(IEnumerable<Guid> referenceIds);

    Task<DtoBusinessResultEntities<FreeTag>> LoadByReferenceIdsAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken);
}
