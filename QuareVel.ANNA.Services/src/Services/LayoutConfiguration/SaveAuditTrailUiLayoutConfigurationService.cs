/*
 * Saves the audit trail UI layout by passing it to the system configuration store. It is stored
 * under a fixed component identifier and setting key, so each save adds the setting or replaces
 * the earlier one.
 */
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;

namespace QuareVel.ANNA.Services.Services.LayoutConfiguration
{
    internal class SaveAuditTrailUiLayoutConfigurationService : ISaveConfigurationService<AuditTrailUiLayoutConfiguration>
    {
        private readonly ISaveSystemConfigurationService<AuditTrailUiLayoutConfiguration> _systemConfigurationSaveService;

        public SaveAuditTrailUiLayoutConfigurationService(ISaveSystemConfigurationService<AuditTrailUiLayoutConfiguration> systemConfigurationSaveService)
        {
            _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
        }

        /// <summary>
        /// The configuration is passed on as given, with no checks here; its handling of null
        /// depends on the store.
        /// </summary>
        public void Save(AuditTrailUiLayoutConfiguration configuration)
        {
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingAuditTrailUiLayoutConfiguration, configuration);
        }
    }
}
