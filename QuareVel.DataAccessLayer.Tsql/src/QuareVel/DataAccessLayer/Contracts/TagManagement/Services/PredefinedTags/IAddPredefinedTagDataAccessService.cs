/*
 * Contract that stores a new predefined tag, as a blocking call or an awaitable one with
 * cancellation.
 */
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTags
{
    /// <summary>
    /// Stores new predefined tags.
    /// </summary>
    public interface IAddPredefinedTagDataAccessService
    {
        void Add(PredefinedTag tag);
        Task AddAsync(PredefinedTag tag, CancellationToken cancellationToken);
    }
}
