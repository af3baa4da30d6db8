using QuareVel.ResourceManagement.Model;

namespace QuareVel.ResourceManagement.Contracts.Services;

/// <summary>
/// Adds or updates a resource translation; each call returns a success flag and an optional id.
/// </summary>
public interface ISaveResourceSetService
{
    (bool, Guid?) AddResourceSet(ResourceTranslation resourceTranslation);

    Task<(bool, Guid?)> AddResourceSetAsync(ResourceTranslation resourceTranslation, CancellationToken cancellationToken);

    (bool, Guid?) UpdateResourceSet(ResourceTranslation resourceTranslation);

    Task<(bool, Guid?)> UpdateResourceSetAsync(ResourceTranslation resourceTranslation, CancellationToken cancellationToken);
}
