using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using Signatures = QuareVel.Signatures;

namespace QuareVel.UserManagement.Services.SystemConfiguration
{
    /// <summary>
    /// Implements a user management service for saving properties of the user management system configuration.
    /// </summary>
    internal class UserManagementSystemConfigurationSaveService : ISaveConfigurationService<UserManagementConfiguration>
    {
        #region Private Fields

        /// <summary>
        /// Reference to the system configuration save service.
        /// </summary>
        private readonly ISaveSystemConfigurationService<UserManagementConfiguration> _systemConfigurationSaveService;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManagementSystemConfigurationSaveService" /> class.
        /// </summary>
        /// <param name="systemConfigurationSaveService">Reference to the system configuration save service.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="systemConfigurationSaveService"/> is null.</exception>
        public UserManagementSystemConfigurationSaveService(ISaveSystemConfigurationService<UserManagementConfiguration> systemConfigurationSaveService)
        {
            // Saving needs the system configuration save service, so a null one is rejected here.
            _systemConfigurationSaveService = systemConfigurationSaveService ?? throw new ArgumentNullException(nameof(systemConfigurationSaveService));
        }
        #endregion

        #region ISaveConfiguration implementation

        /// <summary>
        /// Saves the specified configuration.
        /// </summary>
        /// <param name="configuration">The user management configuration to save.</param>
        public void Save(UserManagementConfiguration configuration)
        {
            // The setting name is taken from the load service so that saving and loading always
            // address the same entry. Saving adds the entry when it is missing and updates it
            // otherwise.
            _systemConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ComponentUserProfileManagement, UserManagementSystemConfigurationLoadService.ConfigurationSettingUserProfileManagement, configuration);
        }
        #endregion
    }
}
