/*
 * Contract that loads resource translations by resource name, either blocking or awaitable.
 */
using QuareVel.ResourceManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services
{
    /// <summary>
    /// Loads resource translations.
    /// </summary>
    public interface ILoadResourceSetListDataAccessService
    {
        /// <summary>
        /// The name parameter is nullable, so null is a valid argument.
        /// </summary>
        IEnumerable<ResourceTranslation> LoadResources(string? resourceName);
        Task<IEnumerable<ResourceTranslation>> LoadResourcesAsync(string? resourceName, CancellationToken cancellationToken);
    }
}
