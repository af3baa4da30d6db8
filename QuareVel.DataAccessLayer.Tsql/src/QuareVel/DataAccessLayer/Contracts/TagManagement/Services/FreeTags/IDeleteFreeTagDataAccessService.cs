/*
 * Contract that deletes a free tag by its ID, blocking or awaitable.
 */
namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.FreeTags
{
    /// <summary>
    /// Deletes free tags.
    /// </summary>
    public interface IDeleteFreeTagDataAccessService
    {
        void Delete(Guid freeTagId);
        Task DeleteAsync(Guid freeTagId, CancellationToken cancellationToken);
    }
}
