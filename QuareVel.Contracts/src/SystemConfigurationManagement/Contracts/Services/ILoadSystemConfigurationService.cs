/*
 * Generic contract that loads a configuration object of type T by component id and key,
 * synchronously or asynchronously.
 */
namespace QuareVel.SystemConfigurationManagement.Contracts.Services;

public interface ILoadSystemConfigurationService<T> where T : class, new()
{
    T Load(Guid componentId, string key);

    Task<T> LoadAsync(Guid componentId, string key, CancellationToken cancellationToken);
}
