/*
 * Contract that loads the free tags belonging to a set of reference IDs in one call, blocking or
 * awaitable.
 */
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags
{
    /// <summary>
    /// Loads the free tags of references.
    /// </summary>
    public interface ILoadFreeTagsDataAccessService
    {
        IEnumerable<FreeTag> LoadByReferenceId(IEnumerable<Guid> referenceIds);
        Task<IEnumerable<FreeTag>> LoadByReferenceIdAsync(IEnumerable<Guid> referenceIds, CancellationToken cancellationToken);
    }
}
