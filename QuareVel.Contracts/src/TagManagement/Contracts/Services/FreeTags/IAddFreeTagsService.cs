/*
 * Contract that adds a FreeTag, synchronously or asynchronously, returning a DtoBusinessEntity.
 */
using QuareVel.Dto;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Services.FreeTags;

public interface IAddFreeTagsService
{
    DtoBusinessEntity Add(FreeTag freeTag);

    Task<DtoBusinessEntity> AddAsync(FreeTag freeTag, CancellationToken cancellationToken);
}
