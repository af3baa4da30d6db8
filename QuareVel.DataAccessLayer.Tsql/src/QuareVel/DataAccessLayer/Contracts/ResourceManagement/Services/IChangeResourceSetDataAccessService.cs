/*
 * Contract for changing a stored resource translation, blocking or awaitable with a cancellation
 * token.
 */
using QuareVel.ResourceManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.ResourceManagement.Services
{
    /// <summary>
    /// Changes resource translations.
    /// </summary>
    public interface IChangeResourceSetDataAccessService
    {
        void ChangeResource(ResourceTranslation resource);
        /// <summary>
        /// Awaitable counterpart of ChangeResource.
        /// </summary>
        Task ChangeResourceAsync(ResourceTranslation resource, CancellationToken cancellationToken);
    }
}
