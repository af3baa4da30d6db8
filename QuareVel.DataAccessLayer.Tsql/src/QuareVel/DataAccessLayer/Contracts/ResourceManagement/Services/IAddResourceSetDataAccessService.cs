/*
 * Contract for storing a new resource translation, blocking or awaitable with a cancellation
 * token.
 */
using QuareVel.ResourceManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services
{
    /// <summary>
    /// Stores new resource translations.
    /// </summary>
    public interface IAddResourceSetDataAccessService
    {
        void AddResource(ResourceTranslation resource);
        /// <summary>
        /// Awaitable counterpart of AddResource.
        /// </summary>
        Task AddResourceAsync(ResourceTranslation resource, CancellationToken cancellationToken);
    }
}
