/*
 * Read contract for PredefinedTag records. The parameterless overloads return a
 * DtoBusinessResultEntities collection, and the id overloads return a single
 * DtoBusinessResultEntity; each has a cancellable async form.
 */
using QuareVel.Dto;
using QuareVel.TagManagement.Model;

namespace QuareVel.TagManagement.Contracts.Services.PredefinedTags;

public interface ILoadPredefinedTagService
{
    DtoBusinessResultEntities<PredefinedTag> Load();

    Task<DtoBusinessResultEntities<PredefinedTag>> LoadAsync(CancellationToken cancellationToken);
    
    DtoBusinessResultEntity<PredefinedTag> Load(Guid id);

    Task<DtoBusinessResultEntity<PredefinedTag>> LoadAsync(Guid id, CancellationToken cancellationToken);
}
