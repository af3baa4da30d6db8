/*
 * Contract that adds a PredefinedTag, synchronously or asynchronously with cancellation, returning
 * a DtoBusinessEntity.
 */
using QuareVel.Dto;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Services.PredefinedTags;

public interface IAddPredefinedTagService
{
    DtoBusinessEntity Add(PredefinedTag predefinedTag);

    Task<DtoBusinessEntity> AddAsync(PredefinedTag predefinedTag, CancellationToken cancellationToken);
}
