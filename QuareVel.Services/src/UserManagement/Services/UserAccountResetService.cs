using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Implements a service which is used for resetting user accounts
    /// </summary>
    internal class UserAccountResetService : IResetUserAccountService
    {
        #region private fields
        /// <summary>
        /// The reference to the logger service
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// The database store factory service.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        /// <summary>
        /// The user load data access service
        /// </summary>
        private readonly ILoadUserListDataAccessService _loadUsersDataAccessService;
        /// <summary>
        /// The user save service
        /// </summary>
        private readonly ISaveUserService _saveUserService;

        /// <summary>
        /// The load service for the common system configuration
        /// </summary>
        private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserAccountResetService" /> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dataStoreFactoryService">The database store factory service.</param>
        /// <param name="loadUsersDataAccessService">The load users data access service.</param>
        /// <param name="saveUserService">The save user service.</param>
        /// <param name="loadCommonSystemConfigurationService">The load service for thr common system configuration</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="logFactoryService" /> is null.
        /// or
        /// <paramref name="dataStoreFactoryService" /> is null.
        /// or
        /// <paramref name="loadUsersDataAccessService" /> is null.
        /// or
        /// <paramref name="saveUserService" /> is null
        /// or
        /// <paramref name="loadCommonSystemConfigurationService"/> is null.
        /// </exception>
        public UserAccountResetService(ILogFactoryService logFactoryService,
           IProvideDataStoreFactoryService dataStoreFactoryService,
           ILoadUserListDataAccessService loadUsersDataAccessService,
           ISaveUserService saveUserService,
           ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService)
        {
            // Only the created logger is kept, so the factory is checked here before any field is
            // set.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _loadUsersDataAccessService = loadUsersDataAccessService ?? throw new ArgumentNullException(nameof(loadUsersDataAccessService));
            _saveUserService = saveUserService ?? throw new ArgumentNullException(nameof(saveUserService));
            _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
            _logger = logFactoryService.Create(Constants.LoggerName);
        }
        #endregion
        #region IResetUserAccountService implementation
        /// <summary>
        /// Tries to reset predefined admin account.
        /// </summary>
        /// <param name="plainTextPassword">The plain text password used for reset the admin passord.</param>
        /// <returns>true if successfull, false otherwise.</returns>
        public bool TryResetPredefinedAdminAccount(string plainTextPassword)
        {
            // Access the database store service
            var databaseStoreService = _dataStoreFactoryService
                .Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                // The update, the unlock and the add all run inside this one transaction; any
                // failed step rolls back everything done before it.
                databaseStoreService.StartTransaction();

                // The administrator account always takes the current system language, whatever
                // language it had before the reset.
                var systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;
                // The administrator is looked up by its fixed id, not by login name, so a renamed
                // administrator is still found and its login name is set back.
                var adminUser = _loadUsersDataAccessService.LoadUsers(new List<Guid> { Signatures.AdministratorUserId }).FirstOrDefault();

                if (adminUser != null)
                {
                    // The login name, active state, password, language and administrative profile
                    // are all restored together; other properties of the existing account are
                    // kept.
                    adminUser.LoginName = "Admin";
                    adminUser.IsActive = true;
                    adminUser.Password = plainTextPassword;
                    adminUser.Language = systemLanguage;
                    adminUser.ProfileId = Signatures.AdministrativeProfileId;

                    // Update the user result object
                    var resultUpdateOperation = _saveUserService.UpdateUser(adminUser);
                    // Item1 of the result tuple is the success flag; on false the transaction is
                    // rolled back and false is returned without throwing.
                    if (!resultUpdateOperation.Item1)
                    {
                        databaseStoreService.Rollback();
                        return false;
                    }

                    // Unlock locked user account.
                    var resultUnlock = _saveUserService.UnlockUser(Signatures.AdministratorUserId);
                    if (!resultUnlock.Item1)
                    {
                        databaseStoreService.Rollback();
                        return false;
                    }
                }

                // A missing administrator is created again with the same fixed id, so callers get
                // an administrator account in both cases.
                if (adminUser == null)
                {
                    // Create new user and add it to the database            
                    var user = new User
                    {
                        Id = Signatures.AdministratorUserId,
                        LoginName = "Admin",
                        IsActive = true,
                        Password = plainTextPassword,
                        Language = systemLanguage,
                        ProfileId = Signatures.AdministrativeProfileId
                    };

                    // Add the new user
                    var resultAddOperation = _saveUserService.AddUser(user, true);
                    if (!resultAddOperation.Item1)
                    {
                        databaseStoreService.Rollback();
                        return false;
                    }
                }

                databaseStoreService.Commit();
            }
            catch (Exception ex)
            {
                // Exceptions roll back, are logged and then rethrown; only reported failures come
                // back as false.
                databaseStoreService.Rollback();
                _logger.Error(ex, "Failure while resetting administrative user account.");
                throw;
            }

            return true;
        }
        #endregion
    }
}
