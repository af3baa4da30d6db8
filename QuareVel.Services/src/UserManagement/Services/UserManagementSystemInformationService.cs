using System;
using QuareVel.Settings.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Implements a service that is used for making user management related information available for consumption in other parts of the application.
    /// </summary>
    internal class UserManagementSystemInformationService : IUserManagementSystemInformationService
    {
        #region Private fields

        /// <summary>
        /// The used settings storage
        /// </summary>
        private readonly IProvideSettingsStorage _settingsStorage;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserManagementSystemInformationService" /> class.
        /// </summary>
        /// <param name="settingsStorage">The used settings storage.</param>
        ///  <exception cref="System.ArgumentNullException"><paramref name="settingsStorage" /> is null.</exception>
        public UserManagementSystemInformationService(IProvideSettingsStorage settingsStorage)
        {
            _settingsStorage = settingsStorage ?? throw new ArgumentNullException(nameof(settingsStorage));
        }
        #endregion

        #region IUserManagementSystemInformationService Members

        /// <summary>
        /// Gets the authentication user information.
        /// </summary>
        /// <value>
        /// The authentication user information.
        /// </value>
        public AuthenticationUserInformation AuthenticationUserInformation
        {
            get
            {
                // A missing or unreadable entry gives null rather than an exception, so callers
                // must handle null.
                if (!_settingsStorage.TryGet<AuthenticationUserInformation>("AuthenticationUserInformation", out var authenticationUserInformation))
                {
                    return null;
                }

                return authenticationUserInformation;
            }
        }
        #endregion
    }
}
