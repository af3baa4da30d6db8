/*
 * Contract that stores a new system configuration, as a blocking call or an awaitable call
 * accepting a cancellation token.
 */
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services
{
    /// <summary>
    /// Stores new system configurations.
    /// </summary>
    public interface IAddSystemConfigurationAccessService
    {
        void AddSystemConfiguration(SystemConfiguration systemConfiguration);
        Task AddSystemConfigurationAsync(SystemConfiguration systemConfiguration, CancellationToken cancellationToken);
    }
}
