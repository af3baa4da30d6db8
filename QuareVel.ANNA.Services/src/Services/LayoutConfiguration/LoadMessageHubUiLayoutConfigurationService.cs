using System;
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;

namespace QuareVel.ANNA.Services.Services.LayoutConfiguration
{
    /// <summary>
    /// This service class provides functionality related to retrieving and reading current message hub ui layout configuration. 
    /// </summary>
    internal class LoadMessageHubUiLayoutConfigurationService : ILoadConfigurationService<MessageHubUiLayoutConfiguration>
    {
        #region class fields

        /// <summary>
        /// The setting key is fixed in Load, so this loader only ever reads the message hub layout
        /// setting.
        /// </summary>
        private readonly ILoadSystemConfigurationService<MessageHubUiLayoutConfiguration> _systemConfigurationLoadService;
        
        #endregion

        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadMessageHubUiLayoutConfigurationService"/> class.
        /// </summary>
        /// <param name="systemConfigurationLoadService">The service to load message hub ui layout configuration information.</param>
        /// <exception cref="System.ArgumentNullException">An exception of type <see cref="System.ArgumentNullException"/> is thrown
        /// whenever one of the supplied parameters is <i>null</i>.</exception>
        public LoadMessageHubUiLayoutConfigurationService(ILoadSystemConfigurationService<MessageHubUiLayoutConfiguration> systemConfigurationLoadService)
        {
            // A null loader is rejected here, so Load never has to check for it.
            _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        }

        #endregion

        #region ILoadConfigurationService<MessageHubUiLayoutConfiguration>

        /// <inheritdoc />
        public MessageHubUiLayoutConfiguration Load() => _systemConfigurationLoadService.Load(Signatures.ConfigurationComponentIdSystemConfiguration, Signatures.ConfigurationSettingMessageHubUiLayoutConfiguration);

        #endregion
    }
}
