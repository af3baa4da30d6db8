/*
 * Contract that updates a stored system configuration from the given object, blocking or awaitable
 * with a cancellation token.
 */
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services
{
    /// <summary>
    /// Changes system configurations.
    /// </summary>
    public interface IChangeSystemConfigurationDataAccessService
    {
        void ChangeSystemConfiguration(SystemConfiguration systemConfiguration);
        Task ChangeSystemConfigurationAsync(SystemConfiguration systemConfiguration, CancellationToken cancellationToken);
    }
}
