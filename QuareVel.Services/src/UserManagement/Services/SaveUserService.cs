/*
 * Creates, updates, re-passwords and unlocks users, wrapping each public operation in a
 * transaction on a data store service obtained from the factory. For add and update, in-memory
 * checks run first (profile set, password complexity, auto-login user not deactivated). Data-store
 * checks follow (login name unused, profile exists), and the write only happens after both pass.
 * Results are returned as a success flag with a message ID. A DataStoreException becomes a
 * rollback plus a failure result, while any other exception is rolled back, logged and rethrown.
 * Passwords are stored encrypted with a fresh Guid salt generated per write.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Every public method follows the same order: get the data store service, StartTransaction,
    /// verify, write, Commit. Any early return or exception first calls Rollback, so no path leaves
    /// a transaction open after returning a result.
    /// </summary>
    internal class SaveUserService : ISaveUserService
    {
        /// <summary>
        /// Created in the constructor from the log factory; the factory itself is not kept.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Asked for a fresh IProvideDataStoreService with the DataStoreConfigurations registration
        /// at the start of every public call; that service owns the transaction.
        /// </summary>
        private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
        private readonly IAddUserDataAccessService _addUserDataAccessService;
        private readonly IChangeUserDataAccessService _changeUserDataAccessService;
        private readonly IChangeUserPasswordDataAccessService _changeUserPasswordDataAccessService;
        private readonly IUnlockUserDataAccessService _unlockUserDataAccessService;
        /// <summary>
        /// Read only by VerifyUpdateUserPrerequisites, to learn which user ID is configured as the
        /// auto-login user.
        /// </summary>
        private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserProfileManagementConfigurationService;
        /// <summary>
        /// Supplies the count of other uses of a login name; any nonzero count blocks add and
        /// update.
        /// </summary>
        private readonly IVerifyDuplicateLoginNameDataAccessService _verifyDuplicateLoginNameDataAccessService;
        private readonly IProvidePasswordEncryptionService _passwordEncryptionService;
        private readonly IValidatePasswordComplexityService _validatePasswordComplexityService;
        /// <summary>
        /// Supplies the set of existing profile IDs against which a user's ProfileId is checked.
        /// </summary>
        private readonly IVerifyUserProfileExistenceDataAccessService _verifyUserProfileExistenceDataAccessService;

        /// <summary>
        /// All eleven dependencies are required.
        /// </summary>
        public SaveUserService(
            ILogFactoryService logFactoryService,
            IProvideDataStoreFactoryService dataStoreFactoryService,
            IAddUserDataAccessService addUserDataAccessService,
            IChangeUserDataAccessService changeUserDataAccessService,
            IChangeUserPasswordDataAccessService changeUserPasswordDataAccessService,
            IUnlockUserDataAccessService unlockUserDataAccessService,
            ILoadConfigurationService<UserManagementConfiguration> loadUserProfileManagementConfigurationService,
            IVerifyDuplicateLoginNameDataAccessService verifyDuplicateLoginNameDataAccessService,
            IProvidePasswordEncryptionService passwordEncryptionService, 
            IValidatePasswordComplexityService validatePasswordComplexityService,
            IVerifyUserProfileExistenceDataAccessService verifyUserProfileExistenceDataAccessService)
        {
            // The log factory is checked explicitly because it is only used at the end to create
            // the logger, not stored in a field.
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }
            _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
            _addUserDataAccessService = addUserDataAccessService ?? throw new ArgumentNullException(nameof(addUserDataAccessService));
            _changeUserDataAccessService = changeUserDataAccessService ?? throw new ArgumentNullException(nameof(changeUserDataAccessService));
            _changeUserPasswordDataAccessService = changeUserPasswordDataAccessService ?? throw new ArgumentNullException(nameof(changeUserPasswordDataAccessService));
            _unlockUserDataAccessService = unlockUserDataAccessService ?? throw new ArgumentNullException(nameof(unlockUserDataAccessService));
            _loadUserProfileManagementConfigurationService =
                loadUserProfileManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserProfileManagementConfigurationService));
            _verifyDuplicateLoginNameDataAccessService = verifyDuplicateLoginNameDataAccessService ?? throw new ArgumentNullException(nameof(verifyDuplicateLoginNameDataAccessService));
            _passwordEncryptionService = passwordEncryptionService ?? throw new ArgumentNullException(nameof(passwordEncryptionService));
            _validatePasswordComplexityService = validatePasswordComplexityService ?? throw new ArgumentNullException(nameof(validatePasswordComplexityService));
            _verifyUserProfileExistenceDataAccessService = verifyUserProfileExistenceDataAccessService ?? throw new ArgumentNullException(nameof(verifyUserProfileExistenceDataAccessService));

            // Runs after every argument check, so a null dependency throws before any logger is
            // created.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        /// <summary>
        /// Adds the specified user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="verifyPasswordRules">If <c>true</c>, verifies the password rules.</param>
        /// <returns>Success and error message ID</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public (bool Success, Guid? ErrorMessageId) AddUser(User user, bool verifyPasswordRules)
        {
            // A null user throws instead of becoming a failure result, and this happens before any
            // transaction is started.
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // The service is obtained outside the try so the catch blocks can roll back the same
            // instance.
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // With verifyPasswordRules false, the profile-undefined and complexity checks are
                // skipped. A user with a null ProfileId is still refused by the data store check,
                // with UserProfileNotExisting instead of UserProfileIsUndefined.
                if (verifyPasswordRules)
                {
                    var verifyAddUserPrerequisites = VerifyAddUserPrerequisites(user);
                    if (!verifyAddUserPrerequisites.Success)
                    {
                        dataStoreService.Rollback();
                        return verifyAddUserPrerequisites;
                    }
                }

                // Runs inside the transaction, so the duplicate-name and profile-existence reads
                // happen before the insert in the same unit of work.
                var userStorePossibility = VerifyStoreUserPrerequisitesInDataStore(user);
                if (!userStorePossibility.Success)
                {
                    dataStoreService.Rollback();
                    return userStorePossibility;
                }

                // The caller's user object is changed in place. After this point it holds the salt
                // and the encrypted password, not the plain text, even if the insert below fails.
                user.PasswordSalt = Guid.NewGuid();
                // PasswordSalt was assigned on the previous line, so .Value always has a value
                // here.
                user.Password = GetEncryptedPassword(user.Password, user.PasswordSalt.Value);
                _addUserDataAccessService.AddUser(user);

                // Commit is reached only after the insert returned without throwing.
                dataStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                // Storage failures are reported to the caller as DataStoreSaveFailure rather than
                // propagated.
                dataStoreService.Rollback();
                return (false, UserManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                // Any other failure, including argument errors raised by the checks, is rolled
                // back, logged and rethrown unchanged.
                dataStoreService.Rollback();

                _logger.Error(exception, "Failure while adding user.");

                throw;
            }
        }
        
        /// <summary>
        /// Adds a new user asynchronously.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="verifyPasswordRules">If <c>true</c>, verifies the password rules.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// Success and error message ID
        /// </returns>
        public async Task<(bool Success, Guid? ErrorMessageId)> AddUserAsync(User user, bool verifyPasswordRules, CancellationToken cancellationToken)
        {
            // Same flow as AddUser, but the data store check and the insert are awaited with the
            // cancellation token. Transaction start, commit and rollback stay synchronous.
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                if (verifyPasswordRules)
                {
                    var verifyAddUserPrerequisites = VerifyAddUserPrerequisites(user);
                    if (!verifyAddUserPrerequisites.Success)
                    {
                        dataStoreService.Rollback();
                        return verifyAddUserPrerequisites;
                    }
                }

                // If cancellation surfaces as an exception other than DataStoreException, it lands
                // in the general catch: rolled back, logged and rethrown.
                var userStorePossibility = await VerifyStoreUserPrerequisitesInDataStoreAsync(user, cancellationToken);
                if (!userStorePossibility.Success)
                {
                    dataStoreService.Rollback();
                    return userStorePossibility;
                }

                // A new salt is generated for every add, so two users with the same plain password
                // get different stored values.
                user.PasswordSalt = Guid.NewGuid();
                user.Password = GetEncryptedPassword(user.Password, user.PasswordSalt.Value);
                await _addUserDataAccessService.AddUserAsync(user, cancellationToken);

                dataStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                dataStoreService.Rollback();
                return (false, UserManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                dataStoreService.Rollback();

                _logger.Error(exception, "Failure while adding user async.");

                throw;
            }
        }

        /// <summary>
        /// Updates the specified user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <returns>Success and error message ID</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public (bool Success, Guid? ErrorMessageId) UpdateUser(User user)
        {
            // Updates the user record and, when a non-blank password is supplied, re-encrypts it
            // through ChangePassword inside the same outer transaction.
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // Checked before any data store read. For example, deactivating the user whose ID
                // matches the configured AutoLoginUserId returns AutoLoginUserDeactivation even if
                // the profile is also missing.
                var verificationResult = VerifyUpdateUserPrerequisites(user);
                if (!verificationResult.Success)
                {
                    dataStoreService.Rollback();
                    return verificationResult;
                }
                
                // The same duplicate-name and profile checks as add, with user.Id passed to the
                // login-name count.
                var storeUserPrerequisitesResult = VerifyStoreUserPrerequisitesInDataStore(user);
                if (!storeUserPrerequisitesResult.Success)
                {
                    dataStoreService.Rollback();
                    return storeUserPrerequisitesResult;
                }

                // Writes the user's other fields before the password step. A concurrency conflict
                // raised here is mapped to ConcurrencyFailure below.
                _changeUserDataAccessService.ChangeUser(user);

                // A null, empty or whitespace-only password leaves the stored password untouched.
                // Otherwise the plain text in user.Password is passed on to be validated, salted
                // and encrypted.
                if (!string.IsNullOrWhiteSpace(user.Password))
                {
                    // ChangePassword starts and commits its own transaction while the outer one is
                    // open; how that nesting behaves is up to the data store service. Its failure
                    // result does not stop the outer commit.
                    var verifyPasswordSaveResult = ChangePassword(user.Id, user.Password);

                    // Only a successful change that returned a timestamp updates user.Modified, so
                    // the caller sees the timestamp of the later write.
                    if (verifyPasswordSaveResult.Success && verifyPasswordSaveResult.LastModified.HasValue)
                    {
                        user.Modified = verifyPasswordSaveResult.LastModified.Value;
                    }
                }

                dataStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                dataStoreService.Rollback();
                return (false, UserManagementMessageIds.DataStoreSaveFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                // A concurrency conflict gets its own message ID so callers can tell it apart from
                // a general save failure.
                dataStoreService.Rollback();
                return (false, UserManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                dataStoreService.Rollback();

                _logger.Error(exception, "Failure while updating user.");

                throw;
            }
        }

        /// <summary>
        /// Asynchronously updates the specified user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// Success and error message ID
        /// </returns>
        /// <exception cref="ArgumentNullException"></exception>
        public async Task<(bool Success, Guid? ErrorMessageId)> UpdateAsync(User user, CancellationToken cancellationToken)
        {
            // Asynchronous counterpart of UpdateUser, with the same check order, write order and
            // exception mapping.
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction();

                var verificationResult = VerifyUpdateUserPrerequisites(user);
                if (!verificationResult.Success)
                {
                    databaseStoreService.Rollback();
                    return verificationResult;
                }
                
                var storeUserPrerequisitesResult = await VerifyStoreUserPrerequisitesInDataStoreAsync(user, cancellationToken);
                if (!storeUserPrerequisitesResult.Success)
                {
                    databaseStoreService.Rollback();
                    return storeUserPrerequisitesResult;
                }

                // The user fields are written before the optional password change, as in the
                // synchronous path.
                await _changeUserDataAccessService.ChangeUserAsync(user, cancellationToken);

                if (!string.IsNullOrWhiteSpace(user.Password))
                {
                    // The password is changed through the asynchronous overload, which runs its
                    // own transaction with the same token.
                    var verifyPasswordSaveResult = await ChangePasswordAsync(user.Id, user.Password, cancellationToken);

                    if (verifyPasswordSaveResult.Success && verifyPasswordSaveResult.LastModified.HasValue)
                    {
                        user.Modified = verifyPasswordSaveResult.LastModified.Value;
                    }
                }

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, UserManagementMessageIds.DataStoreSaveFailure);
            }
            catch (DataStoreConcurrencyException)
            {
                databaseStoreService.Rollback();
                return (false, UserManagementMessageIds.ConcurrencyFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, "Failure while updating user async.");

                throw;
            }
        }

        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns>
        /// Success and error message ID
        /// </returns>
        public (bool Success, Guid? ErrorMessageId, DateTime? LastModified) ChangePassword(Guid userId, string password)
        {
            // Complexity is checked before any transaction starts, so a rejected password returns
            // without touching the data store and has nothing to roll back.
            var verification = VerifyChangePasswordPrerequisites(password);
            if (!verification.Success)
            {
                return (false, verification.ErrorMessageId, null);
            }
            
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                // A fresh salt per change means the same password set twice is stored as two
                // different encrypted values.
                var newPasswordSalt = Guid.NewGuid();
                var encryptedPassword = GetEncryptedPassword(password, newPasswordSalt);
                // The data access layer returns the last-modified timestamp, which is handed back
                // so UpdateUser can refresh user.Modified.
                var lastModified = _changeUserPasswordDataAccessService.ChangePassword(userId, encryptedPassword, newPasswordSalt);

                dataStoreService.Commit();

                return (true, null, lastModified);
            }
            catch (DataStoreException)
            {
                dataStoreService.Rollback();
                // LastModified is null on every failure result.
                return (false, UserManagementMessageIds.DataStoreSaveFailure, null);
            }
            catch (Exception exception)
            {
                dataStoreService.Rollback();

                _logger.Error(exception, $"Failure while changing password for user \"{userId}\".");

                throw;
            }
        }

        /// <summary>
        /// Asynchronously changes the password.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <param name="password">The password.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// Success and error message ID
        /// </returns>
        public async Task<(bool Success, Guid? ErrorMessageId, DateTime? LastModified)> ChangePasswordAsync(Guid userId, string password, CancellationToken cancellationToken)
        {            
            // Asynchronous twin of the plain-text ChangePassword; only the data access call is
            // awaited.
            var verification = VerifyChangePasswordPrerequisites(password);
            if (!verification.Success)
            {
                return (false, verification.ErrorMessageId, null);
            }

            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction();

                var newPasswordSalt = Guid.NewGuid();
                var encryptedPassword = GetEncryptedPassword(password, newPasswordSalt);
                // The awaited write returns the timestamp that becomes LastModified in the result.
                var lastModified = await _changeUserPasswordDataAccessService.ChangePasswordAsync(userId, encryptedPassword, newPasswordSalt, cancellationToken);

                databaseStoreService.Commit();

                return (true, null, lastModified);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, UserManagementMessageIds.DataStoreSaveFailure, null);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, $"Failure while changing password for user \"{userId}\" async.");

                throw;
            }
        }
        
        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="encryptedPassword"></param>
        /// <param name="salt"></param>
        /// <returns>Success and error message ID</returns>
        public (bool Success, Guid? ErrorMessageId) ChangePassword(Guid userId, string encryptedPassword, Guid salt)
        {
            // Stores an already encrypted password and its salt exactly as given. There is no
            // complexity check and no re-encryption, and the timestamp the data access call
            // returns is not passed back.
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                _changeUserPasswordDataAccessService.ChangePassword(userId, encryptedPassword, salt);

                dataStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                dataStoreService.Rollback();
                return (false, UserManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                dataStoreService.Rollback();

                _logger.Error(exception, $"Failure while changing password for user \"{userId}\".");

                throw;
            }
        }

        /// <summary>
        /// Asynchronously changes the password.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <param name="encryptedPassword">The encrypted password.</param>
        /// <param name="salt">The salt.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// Success and error message ID
        /// </returns>
        public async Task<(bool Success, Guid? ErrorMessageId)> ChangePasswordAsync(Guid userId, string encryptedPassword, Guid salt, CancellationToken cancellationToken)
        {
            // Asynchronous form of the pre-encrypted overload, with the same lack of validation
            // and the same result shape.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction();

                await _changeUserPasswordDataAccessService.ChangePasswordAsync(userId, encryptedPassword, salt, cancellationToken);

                databaseStoreService.Commit();

                return (true, null);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, UserManagementMessageIds.DataStoreSaveFailure);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, $"Failure while changing password for user \"{userId}\" (async).");

                throw;
            }
        }

        /// <summary>
        /// Unlocks the user.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <returns>Success and timestamp of unlock</returns>
        /// <exception cref="DataStoreConcurrencyException">Write access failed.</exception>
        public (bool Success, DateTime? UnlockedAt) UnlockUser(Guid userId)
        {
            // The success flag and timestamp come straight from the data access result, so a
            // (false, null) result can mean either that the unlock call reported no change or that
            // a DataStoreException occurred.
            var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                dataStoreService.StartTransaction();

                var result = _unlockUserDataAccessService.UnlockUser(userId);

                dataStoreService.Commit();

                return (result.Success, result.Modified);
            }
            catch (DataStoreException)
            {
                // Unlike the other operations, no message ID is returned; the UnlockedAt slot is
                // simply null.
                dataStoreService.Rollback();
                return (false, null);
            }
            catch (Exception exception)
            {
                dataStoreService.Rollback();

                _logger.Error(exception, $"Failure while unlocking ser with ID \"{userId}\".");

                throw;
            }
        }

        /// <summary>
        /// Asynchronously unlocks the user.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// Success and timestamp of unlock
        /// </returns>
        public async Task<(bool Success, DateTime? UnlockedAt)> UnlockUserAsync(Guid userId, CancellationToken cancellationToken)
        {
            // Asynchronous twin of UnlockUser with identical result mapping.
            var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
            try
            {
                databaseStoreService.StartTransaction();

                var result = await _unlockUserDataAccessService.UnlockUserAsync(userId, cancellationToken);

                databaseStoreService.Commit();

                return (result.Success, result.Modified);
            }
            catch (DataStoreException)
            {
                databaseStoreService.Rollback();
                return (false, null);
            }
            catch (Exception exception)
            {
                databaseStoreService.Rollback();

                _logger.Error(exception, $"Failure while unlocking ser with ID \"{userId}\" async.");

                throw;
            }
        }
        
        /// <summary>
        /// The single point where a plain password and a salt are combined. Add and both plain-text
        /// password changes go through here.
        /// </summary>
        private string GetEncryptedPassword(string password, Guid salt)
        {
            return _passwordEncryptionService.EncryptWithSalt(password, salt);
        }

        /// <summary>
        /// Used only by add when verifyPasswordRules is true. The profile check comes first, so a
        /// user with no profile gets UserProfileIsUndefined even if the password is also too weak.
        /// </summary>
        private (bool Success, Guid? ErrorMessageId) VerifyAddUserPrerequisites(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Guid.Empty counts as undefined, the same as null.
            if (user.ProfileId == null || user.ProfileId == Guid.Empty)
            {
                return (false, UserManagementMessageIds.UserProfileIsUndefined);
            }

            // The complexity service's tuple is returned as-is, including its own error message
            // ID.
            return _validatePasswordComplexityService.IsPasswordComplexitySatisfied(user.Password);
        }

        /// <summary>
        /// Configuration is loaded on each call rather than cached in this class.
        /// </summary>
        private (bool Success, Guid? ErrorMessageId) VerifyUpdateUserPrerequisites(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var userManagementConfiguration = _loadUserProfileManagementConfigurationService.Load();
            // Only deactivation of the auto-login user is refused; other edits to that user pass
            // this check.
            if (userManagementConfiguration.AutoLoginUserId == user.Id && user.IsActive == false)
            {
                return (false, UserManagementMessageIds.AutoLoginUserDeactivation);
            }

            if (user.ProfileId == null || user.ProfileId == Guid.Empty)
            {
                return (false, UserManagementMessageIds.UserProfileIsUndefined);
            }
            
            return (true, null);
        }

        /// <summary>
        /// Kept as a separate step so both ChangePassword overloads that take plain text apply the
        /// same rule as AddUser.
        /// </summary>
        private (bool Success, Guid? ErrorMessageId) VerifyChangePasswordPrerequisites(string password)
        {
            var passwordVerifyResult = _validatePasswordComplexityService.IsPasswordComplexitySatisfied(password);
            return passwordVerifyResult;
        }

        /// <summary>
        /// Both lookups read the current data store state. The login-name check runs first, so a
        /// user with a taken name and an unknown profile gets DuplicateLoginName.
        /// </summary>
        private (bool Success, Guid? ErrorMessageId) VerifyStoreUserPrerequisitesInDataStore(User user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var numberOfUsedThisLoginName = _verifyDuplicateLoginNameDataAccessService.GetNumberOfLoginNameInUse(user.LoginName, user.Id);
            // Any nonzero count fails, whether it is 1 or more.
            if (numberOfUsedThisLoginName != 0)
            {
                return (false, UserManagementMessageIds.DuplicateLoginName);
            }

            var currentUserProfileIds = _verifyUserProfileExistenceDataAccessService.GetProfileIds();
            // ProfileId is tested for null again here because callers can reach this method
            // without VerifyAddUserPrerequisites, as in AddUser with verifyPasswordRules false.
            if (user.ProfileId == null || !currentUserProfileIds.Contains(user.ProfileId.Value))
            {
                return (false, UserManagementMessageIds.UserProfileNotExisting);
            }

            return (true, null);
        }

        /// <summary>
        /// Asynchronous twin of VerifyStoreUserPrerequisitesInDataStore, with the same check order
        /// and result values.
        /// </summary>
        private async Task<(bool Success, Guid? ErrorMessageId)> VerifyStoreUserPrerequisitesInDataStoreAsync(User user, CancellationToken cancellationToken)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // The cancellation token is passed to both lookups; the profile ID set is fetched only
            // after the name check passes.
            var numberOfUsedThisLoginName = await _verifyDuplicateLoginNameDataAccessService.GetNumberOfLoginNameInUseAsync(user.LoginName, user.Id, cancellationToken);
            if (numberOfUsedThisLoginName != 0)
            {
                return (false, UserManagementMessageIds.DuplicateLoginName);
            }

            var currentUserProfileIds = await _verifyUserProfileExistenceDataAccessService.GetProfileIdsAsync(cancellationToken);
            if (user.ProfileId == null || !currentUserProfileIds.Contains(user.ProfileId.Value))
            {
                return (false, UserManagementMessageIds.UserProfileNotExisting);
            }

            return (true, null);
        }
    }
}
