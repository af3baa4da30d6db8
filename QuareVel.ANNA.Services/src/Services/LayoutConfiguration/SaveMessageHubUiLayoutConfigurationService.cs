/*
 * Saves the message hub UI layout by passing it to the system configuration store. It is stored
 * under a fixed component identifier and setting key, so each save adds the setting or overwrites
 * the earlier value.
 */
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;

namespace QuareVel.ANNA.Services.Services.LayoutConfiguration
{
    internal class SaveMessageHubUiLayoutConfigurationService : ISaveConfigurationService<MessageHubUiLayoutConfiguration>
    {
        private readonly ISaveSystemConfigurationService<MessageHubUiLayoutConfiguration> _systemConfigurationSaveService;

        public SaveMessageHubUiLayoutConfigurationService(ISaveSystemConfigurationService<MessageHubUiLayoutConfiguration> systemConfigurationSaveService)
        {
            _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
        }

        /// <summary>
        /// The configuration is forwarded unchanged, with no validation here; its handling of null
        /// is left to the store.
        /// </summary>
        public void Save(MessageHubUiLayoutConfiguration configuration)
        {
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingMessageHubUiLayoutConfiguration, configuration);
        }
    }
}
