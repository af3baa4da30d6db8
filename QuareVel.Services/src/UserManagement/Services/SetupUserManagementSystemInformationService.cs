using System;
using QuareVel.Settings.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Implements a service that is used by service setup routines for publishing user management related information in order to make it available for consumption by other parts of the application.
    /// </summary>
    internal class SetupUserManagementSystemInformationService : ISetupUserManagementSystemInformationService
    {
        #region Private fields

        /// <summary>
        /// The used settings storage
        /// </summary>
        private readonly IProvideSettingsStorage _settingsStorage;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupUserManagementSystemInformationService" /> class.
        /// </summary>
        /// <param name="settingsStorage">The used settings storage.</param>
        ///  <exception cref="System.ArgumentNullException"><paramref name="settingsStorage" /> is null.</exception>
        public SetupUserManagementSystemInformationService(IProvideSettingsStorage settingsStorage)
        {
            // The settings storage is the only dependency and must not be null.
            _settingsStorage = settingsStorage ?? throw new ArgumentNullException(nameof(settingsStorage));
        }
        #endregion

        #region ISetupUserManagementSystemInformationService members
        /// <summary>
        /// Setups the authentication user information.
        /// </summary>
        /// <param name="authenticationUserInformation">The user information for authentication.</param>
        /// <returns>true if setup is successfull, false otherwise.</returns>
        public bool SetupAuthenticationUserInformation(AuthenticationUserInformation authenticationUserInformation)
        {
            // The key must match the key read by UserManagementSystemInformationService, otherwise
            // stored information is never found there. The result of TryStore is returned
            // unchanged, so a failed store is reported, not thrown.
            return _settingsStorage.TryStore("AuthenticationUserInformation", authenticationUserInformation);
        }
        #endregion
    }
}
