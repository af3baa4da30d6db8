using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.Configuration.Contracts.Services;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.AuditTrailManagement
{
    /// <summary>
    /// Loads disabled audit trail configuration setting (it means DataBase changes are not StoreTracked)
    /// </summary>
    public class LoadDisabledAuditTrailConfigurationSettingsService
        :ILoadConfigurationService<AuditTrailConfigurationSettings>
    {
        #region Implementation of ILoadConfigurationService<AuditTrailConfigurationSettings>

        /// <summary>
        /// Loads audit trail configuration setting from configuration
        /// </summary>
        /// <returns>Loaded settings</returns>
        public AuditTrailConfigurationSettings Load()
        {
            // Always reports audit tracking as switched off, whatever is stored in the
            // configuration.
            return new AuditTrailConfigurationSettings()
            {
                EnableAuditTrail = false
            };
        }

        /// <summary>
        /// Loads audit trail configuration setting from configuration
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Loaded settings</returns>
        public async Task<AuditTrailConfigurationSettings> LoadAsync(CancellationToken cancellationToken)
        {
            // Contains no await and returns a completed result with audit tracking switched off.
            return new AuditTrailConfigurationSettings()
            {
                EnableAuditTrail = false
            };
        }

        #endregion
    }
}
