/*
 * Contract that loads the audit trail configuration settings as system configurations selected by
 * component ID and key, blocking or awaitable.
 */
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services
{
    /// <summary>
    /// Loads the audit trail configuration settings.
    /// </summary>
    public interface ILoadAuditTrailConfigurationSettingsSystemConfigurationDataAccessService
    {
        /// <summary>
        /// Same signature as ILoadSystemConfigurationDataAccessService.LoadSystemConfigurations.
        /// </summary>
        IEnumerable<SystemConfiguration> LoadSystemConfigurations(Guid componentId, string key);
        Task<IEnumerable<SystemConfiguration>> LoadSystemConfigurationsAsync(Guid componentId, string key, CancellationToken cancellationToken);
    }
}
