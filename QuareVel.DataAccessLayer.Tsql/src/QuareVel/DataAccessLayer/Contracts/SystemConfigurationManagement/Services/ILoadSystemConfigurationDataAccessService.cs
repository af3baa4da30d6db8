/*
 * Contract that loads the system configurations matching a component ID and a key, returning a
 * collection in blocking or awaitable form.
 */
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services
{
    /// <summary>
    /// Loads system configurations.
    /// </summary>
    public interface ILoadSystemConfigurationDataAccessService
    {
        IEnumerable<SystemConfiguration> LoadSystemConfigurations(Guid componentId, string key);
        Task<IEnumerable<SystemConfiguration>> LoadSystemConfigurationsAsync(Guid componentId, string key, CancellationToken cancellationToken);
    }
}
