/*
 * Write contract for ResourceTranslation records, with add and update operations, each synchronous
 * or asynchronous with cancellation. The returned tuple names its parts success and resourceError,
 * and resourceError is a nullable Guid.
 */
using QuareVel.ResourceManagement.Model;

namespace QuareVel.ResourceManagement.Contracts.Services;

public interface ISaveResourceSetService
{
    (bool success, Guid? resourceError) AddResourceSet(ResourceTranslation resourceTranslation);

    Task<(bool success, Guid? resourceError)> AddResourceSetAsync(ResourceTranslation resourceTranslation, CancellationToken cancellationToken);

    (bool success, Guid? resourceError) UpdateResourceSet(ResourceTranslation resourceTranslation);

    Task<(bool success, Guid? resourceError)> UpdateResourceSetAsync(ResourceTranslation resourceTranslation, CancellationToken cancellationToken);
}
