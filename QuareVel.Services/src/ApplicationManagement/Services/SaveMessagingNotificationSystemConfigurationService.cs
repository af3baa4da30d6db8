/*
 * Saves a messaging notification system configuration by forwarding it to the generic system
 * configuration save service under two fixed signatures, a component ID and a configuration key.
 */
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using System;

namespace QuareVel.ApplicationManagement.Services
{
    internal class SaveMessagingNotificationSystemConfigurationService : ISaveConfigurationService<MessagingNotificationSystemConfiguration>
    {
        private readonly ISaveSystemConfigurationService<MessagingNotificationSystemConfiguration> _systemConfigurationSaveService;

        public SaveMessagingNotificationSystemConfigurationService(ISaveSystemConfigurationService<MessagingNotificationSystemConfiguration> systemConfigurationLoadService)
        {
            // Rejecting a null dependency here lets Save call it without further checks.
            _systemConfigurationSaveService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        }

        public void Save(MessagingNotificationSystemConfiguration configuration)
        {
            // No check is made on the configuration; null or not, it goes straight to
            // AddOrUpdateSystemConfiguration.
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.MessagingNotificationSystemConfiguration, configuration);
        }
    }
}
