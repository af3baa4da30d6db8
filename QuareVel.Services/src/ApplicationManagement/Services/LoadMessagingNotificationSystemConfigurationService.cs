using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.ApplicationManagement.Services
{
    /// <summary>
    ///     The load messaging notification system configuration service uses the system configuration API
    ///     to load the messaging notification system configuration data of tenant.
    /// </summary>
    internal class LoadMessagingNotificationSystemConfigurationService : ILoadConfigurationService<ApplicationManagement.Model.MessagingNotificationSystemConfiguration>
    {
        /// <summary>
        ///     The load system configuration service.
        /// </summary>
        private readonly ILoadSystemConfigurationService<ApplicationManagement.Model.MessagingNotificationSystemConfiguration> _systemConfigurationLoadService;

        /// <summary>
        ///     Initializes a new instance of the <see cref="LoadMessagingNotificationSystemConfigurationService" /> class.
        /// </summary>
        /// <param name="systemConfigurationLoadService">
        ///     The load system configuration service.
        /// </param>
        public LoadMessagingNotificationSystemConfigurationService(
            ILoadSystemConfigurationService<ApplicationManagement.Model.MessagingNotificationSystemConfiguration> systemConfigurationLoadService)
        {
            // The loader is required because Load has no other source.
            _systemConfigurationLoadService = systemConfigurationLoadService ??
                                 throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        }

        /// <summary>
        ///     Loads the messaging notification system configuration data.
        /// </summary>
        /// <returns>
        ///     The <see cref="ApplicationManagement.Model.MessagingNotificationSystemConfiguration" />.
        /// </returns>
        public ApplicationManagement.Model.MessagingNotificationSystemConfiguration Load()
        {
            // The configuration is found by these two signatures, so changing either one loads a
            // different configuration entry.
            return _systemConfigurationLoadService.Load(
                Signatures.ConfigurationComponentIdSystemConfiguration,
                Signatures.MessagingNotificationSystemConfiguration);
        }
    }
}
