/*
 * Generic contract that adds or updates a T value stored under a component id and key,
 * synchronously or asynchronously; T is contravariant.
 */
namespace QuareVel.SystemConfigurationManagement.Contracts.Services;

public interface ISaveSystemConfigurationService<in T> where T : class, new()
{
    (bool, Guid?) AddOrUpdateSystemConfiguration(Guid componentId, string key, T value);

    Task<(bool, Guid?)> AddOrUpdateSystemConfigurationAsync(Guid componentId, string key, T value, CancellationToken cancellationToken);
}
