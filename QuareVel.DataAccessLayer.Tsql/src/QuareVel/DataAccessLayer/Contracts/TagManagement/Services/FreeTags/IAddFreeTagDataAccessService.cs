/*
 * Contract that stores a new free tag, as a blocking or an awaitable call.
 */
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags
{
    /// <summary>
    /// Stores new free tags.
    /// </summary>
    public interface IAddFreeTagDataAccessService
    {
        void Add(FreeTag freeTag);
        Task AddAsync(FreeTag freeTag, CancellationToken cancellationToken);
    }
}
