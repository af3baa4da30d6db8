using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using Signatures = QuareVel.Signatures;

namespace QuareVel.UserManagement.Services.SystemConfiguration
{
    /// <summary>
    /// Implements a user management service for loading properties of the user management system configuration.
    /// </summary>
    internal class UserManagementSystemConfigurationLoadService : ILoadConfigurationService<UserManagementConfiguration>
    {
        #region Internal fields

        /// <summary>
        /// The identifier of the user profile management system configuration setting element.
        /// </summary>
        internal static readonly string ConfigurationSettingUserProfileManagement = "UserProfileManagementConfiguration";
        #endregion

        #region Private fields

        /// <summary>
        /// Reference to the system configuration load service.
        /// </summary>
        private readonly ILoadSystemConfigurationService<UserManagementConfiguration> _systemConfigurationLoadService;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManagementSystemConfigurationLoadService" /> class.
        /// </summary>
        /// <param name="systemConfigurationLoadService">Reference to the system configuration load service.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="systemConfigurationLoadService"/> is null.</exception>
        public UserManagementSystemConfigurationLoadService(ILoadSystemConfigurationService<UserManagementConfiguration> systemConfigurationLoadService)
        {
            // Loading needs the system configuration load service, so a null one is rejected here.
            _systemConfigurationLoadService = systemConfigurationLoadService ?? throw new ArgumentNullException(nameof(systemConfigurationLoadService));
        }
        #endregion

        #region ILoadConfiguration implementation

        /// <summary>
        /// Loads the configuration.
        /// </summary>
        /// <returns>The loaded configuration.</returns>
        public UserManagementConfiguration Load()
        {
            // The component signature and setting name identify the stored entry; the save service
            // uses the same pair, so saved values are found again here.
            return _systemConfigurationLoadService.Load(Signatures.ComponentUserProfileManagement, ConfigurationSettingUserProfileManagement);
        }

        /// <summary>
        /// Loads the value of the configuration.
        /// </summary>
        /// <param name="cancellationToken">The cancellationToken that may be used for handling the cancellation.</param>
        /// <returns>The value of the configuration.</returns>
        public async Task<UserManagementConfiguration> LoadAsync(CancellationToken cancellationToken)
        {
            // The asynchronous load uses the same component and setting name as Load, so both
            // return the same stored configuration.
            return await _systemConfigurationLoadService.LoadAsync(Signatures.ComponentUserProfileManagement, ConfigurationSettingUserProfileManagement, cancellationToken);
        }
        #endregion
    }
}
