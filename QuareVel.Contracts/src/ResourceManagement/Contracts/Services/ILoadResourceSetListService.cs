/*
 * Contract that loads the ResourceTranslation entries for a resource name, synchronously or
 * asynchronously with cancellation.
 */
using QuareVel.ResourceManagement.Model;

namespace QuareVel.ResourceManagement.Contracts.Services;

public interface ILoadResourceSetListService
{
    IEnumerable<ResourceTranslation> Load(string resourceName);

    Task<IEnumerable<ResourceTranslation>> LoadAsync(string resourceName, CancellationToken cancellationToken);
}
