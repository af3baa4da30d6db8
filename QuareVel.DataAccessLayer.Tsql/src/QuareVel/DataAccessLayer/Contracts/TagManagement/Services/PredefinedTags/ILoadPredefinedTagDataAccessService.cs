/*
 * Contract that loads predefined tags, either all of them or one by ID.
 */
using QuareVel.TagManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.TagManagement.Services.PredefinedTags
{
    /// <summary>
    /// Loads predefined tags.
    /// </summary>
    public interface ILoadPredefinedTagDataAccessService
    {
        IEnumerable<PredefinedTag> Load();
        Task<IEnumerable<PredefinedTag>> LoadAsync(CancellationToken cancellationToken);
        /// <summary>
        /// The return is nullable, so callers of the ID lookup must handle null.
        /// </summary>
        PredefinedTag? Load(Guid id);
        Task<PredefinedTag?> LoadAsync(Guid id, CancellationToken cancellationToken);
    }
}
