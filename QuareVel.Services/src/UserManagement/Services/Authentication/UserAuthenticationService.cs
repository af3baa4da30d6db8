/*
 * Authenticates a user either by login name and password or by user id alone (auto-login), each in
 * a synchronous and an asynchronous form. All four entry points follow the same sequence. They
 * fetch the data store, open a transaction tagged with a new audit trail session, load the
 * configuration and the user's authorization record, let TryAuthenticateUser decide the outcome,
 * copy the authenticated user into the audit session, store the login attempt when a record
 * exists, and commit. TryAuthenticateUser changes the record's failed-attempt counter and lock
 * timestamp in place before the attempt is stored. Any exception rolls the transaction back, is
 * logged with the login name or user id, and is rethrown.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.UserManagement.Services.Authentication;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Dto.UserManagement;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using QuareVel.UserManagement.Services.Authentication.Helper;

namespace QuareVel.UserManagement.Services.Authentication;

internal class UserAuthenticationService : IAuthenticateUserService
{
    private readonly ILogger _logger;
    private readonly IProvideDateTimeInformation _dateTimeService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadAuthenticationUserInformationService _loadAuthenticationInformationService;
    private readonly IStoreUserLoginAttemptDataAccessService _storeUserLoginAttemptDataAccessService;
    private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserManagementConfigurationService;
    private readonly IValidatePasswordService _passwordValidationService;
    private readonly IValidateUserLockedService _userLockValidationService;
    /// <summary>
    /// These two helpers are concrete classes, not interfaces; the first builds the user
    /// information returned on success, and the second builds the result for every outcome.
    /// </summary>
    private readonly AuthenticationInformationCreationService _authenticationInformationCreationService;
    private readonly AuthenticationResultInformationCreationService _authenticationResultInformationCreationService;

    public UserAuthenticationService(ILogFactoryService logFactoryService,
        IProvideDateTimeInformation dateTimeService,
        ILoadConfigurationService<UserManagementConfiguration> loadUserManagementConfigurationService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        ILoadAuthenticationUserInformationService loadAuthenticationInformationService,
        IStoreUserLoginAttemptDataAccessService storeUserLoginAttemptDataAccessService,
        IValidatePasswordService passwordValidationService,
        IValidateUserLockedService userLockValidationService,
        AuthenticationInformationCreationService authenticationInformationCreationService,
        AuthenticationResultInformationCreationService authenticationResultInformationCreationService)
    {
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _loadUserManagementConfigurationService = loadUserManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserManagementConfigurationService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadAuthenticationInformationService = loadAuthenticationInformationService ?? throw new ArgumentNullException(nameof(loadAuthenticationInformationService));
        _storeUserLoginAttemptDataAccessService = storeUserLoginAttemptDataAccessService ?? throw new ArgumentNullException(nameof(storeUserLoginAttemptDataAccessService));
        _passwordValidationService = passwordValidationService ?? throw new ArgumentNullException(nameof(passwordValidationService));
        _userLockValidationService = userLockValidationService ?? throw new ArgumentNullException(nameof(userLockValidationService));
        _authenticationInformationCreationService = authenticationInformationCreationService ?? throw new ArgumentNullException(nameof(authenticationInformationCreationService));
        _authenticationResultInformationCreationService = authenticationResultInformationCreationService ?? throw new ArgumentNullException(nameof(authenticationResultInformationCreationService));

        // The log factory is used only here, after all other dependencies are checked, and is not
        // kept.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// A null or empty name throws before any transaction is opened. A whitespace-only name passes
    /// here and is reported as a not-existing user by TryAuthenticateUser.
    /// </summary>
    public (AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation) LoginUser(string loginName, string? loginPassword)
    {
        if (string.IsNullOrEmpty(loginName)) throw new ArgumentNullException(nameof(loginName));
        // Fetched before the try block so the catch can roll it back; a failure in Get itself
        // propagates without rollback or logging.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // The session starts with its own id, the login origin and the current time; its user
            // fields are filled in only once the outcome is known.
            var auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginUserLogin,
                Timestamp = _dateTimeService.Now
            };
            // Every step below, including storing the login attempt, runs between this call and
            // Commit or Rollback.
            databaseStoreService.StartTransaction(auditTrailSession);

            var userManagementConfigurationSetting = _loadUserManagementConfigurationService.Load();
            // When several records share the login name, only the first is used; none gives null,
            // which TryAuthenticateUser reports as a not-existing user.
            var authenticationInformation = _loadAuthenticationInformationService.GetByLoginName(loginName)
                .FirstOrDefault();

            var authenticationProcessInformation = TryAuthenticateUser(null, loginName, loginPassword, authenticationInformation,
                userManagementConfigurationSetting);
            // Every failure outcome returns no user information, so the audit session carries a
            // user id and login name only after a successful login.
            auditTrailSession.UserId = authenticationProcessInformation.AuthenticationUserInformation?.UserId;
            auditTrailSession.UserLoginName = authenticationProcessInformation.AuthenticationUserInformation?.UserLoginName;

            // Unknown login names store no attempt, but the transaction is still committed.
            if (authenticationInformation != null)
            {
                var loginAttemptStoreSucceeded = _storeUserLoginAttemptDataAccessService.TryStoreLoginAttempt(authenticationProcessInformation.AuthenticationResultInformation);
                // A failed store becomes an exception, so the catch below rolls back instead of
                // committing a login whose attempt was not recorded.
                if (!loginAttemptStoreSucceeded) throw new ApplicationException(MessageIdsStringResources.UserAuthenticationService_LoginFailure);
            }

            databaseStoreService.Commit();

            return authenticationProcessInformation;
        }
        catch (Exception e)
        {
            // Rollback runs before logging, and throw keeps the original exception and stack trace
            // for the caller.
            databaseStoreService.Rollback();
            _logger.Error(e, $"Failure while logging in user {loginName}.");
            throw;
        }
    }

    /// <summary>
    /// Same sequence as LoginUser, with the record lookup and the attempt store awaited and given
    /// the cancellation token; Commit and Rollback stay synchronous.
    /// </summary>
    public async Task<(AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation)> LoginUserAsync(string loginName, string? loginPassword, CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(loginName)) throw new ArgumentNullException(nameof(loginName));
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            var auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginUserLogin,
                Timestamp = _dateTimeService.Now
            };

            databaseStoreService.StartTransaction(auditTrailSession);

            var userManagementConfigurationSetting = _loadUserManagementConfigurationService.Load();
            // A cancellation during the lookup throws inside the try block, so it is also rolled
            // back and logged.
            var authenticationInformation = (await _loadAuthenticationInformationService.GetByLoginNameAsync(loginName, cancellationToken))
                .FirstOrDefault();
            var authenticationProcessInformation = TryAuthenticateUser(null, loginName, loginPassword, authenticationInformation,
                userManagementConfigurationSetting);
            auditTrailSession.UserId = authenticationProcessInformation.AuthenticationUserInformation?.UserId;
            auditTrailSession.UserLoginName = authenticationProcessInformation.AuthenticationUserInformation?.UserLoginName;

            if (authenticationInformation != null)
            {
                var loginAttemptStoreSucceeded = await _storeUserLoginAttemptDataAccessService.TryStoreLoginAttemptAsync(authenticationProcessInformation.AuthenticationResultInformation, cancellationToken);
                if (!loginAttemptStoreSucceeded) throw new ApplicationException(MessageIdsStringResources.UserAuthenticationService_LoginFailure);
            }

            databaseStoreService.Commit();

            return authenticationProcessInformation;
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();
            _logger.Error(e, $"Failure while logging in user {loginName} async.");
            throw;
        }
    }

    /// <summary>
    /// No password is checked for auto-login, but a missing record, a missing salt or an active
    /// lock still refuses the login.
    /// </summary>
    public (AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation) AutoLoginUser(Guid autoLoginUserId)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            var auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginUserLogin,
                Timestamp = _dateTimeService.Now
            };
            databaseStoreService.StartTransaction(auditTrailSession);

            var userManagementConfigurationSetting = _loadUserManagementConfigurationService.Load();
            // The login name comes from the loaded record, so a missing record passes a null name
            // and yields a not-existing result carrying the requested id; the non-null id makes
            // TryAuthenticateUser skip the password comparison.
            var authenticationInformation = _loadAuthenticationInformationService.GetByUserId(autoLoginUserId);
            var authenticationProcessInformation = TryAuthenticateUser(autoLoginUserId, authenticationInformation?.LoginName, null, authenticationInformation, userManagementConfigurationSetting);
            auditTrailSession.UserId = authenticationProcessInformation.AuthenticationUserInformation?.UserId;
            auditTrailSession.UserLoginName = authenticationProcessInformation.AuthenticationUserInformation?.UserLoginName;

            if (authenticationInformation != null)
            {
                var loginAttemptStoreSucceeded = _storeUserLoginAttemptDataAccessService.TryStoreLoginAttempt(authenticationProcessInformation.AuthenticationResultInformation);
                if (!loginAttemptStoreSucceeded) throw new ApplicationException(MessageIdsStringResources.UserAuthenticationService_LoginFailure);
            }

            databaseStoreService.Commit();

            return authenticationProcessInformation;
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();
            _logger.Error(e, $"Failure while auto logging-in user with ID \"{autoLoginUserId}\".");
            throw;
        }
    }

    /// <summary>
    /// Asynchronous form of AutoLoginUser with the same steps, awaiting the lookup and the attempt
    /// store with the cancellation token.
    /// </summary>
    public async Task<(AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation)> AutoLoginUserAsync(Guid autoLoginUserId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            var auditTrailSession = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginUserLogin,
                Timestamp = _dateTimeService.Now
            };

            databaseStoreService.StartTransaction(auditTrailSession);

            var userManagementConfigurationSetting = _loadUserManagementConfigurationService.Load();
            var authenticationInformation = await _loadAuthenticationInformationService.GetByUserIdAsync(autoLoginUserId, cancellationToken);
            var authenticationProcessInformation = TryAuthenticateUser(autoLoginUserId, authenticationInformation?.LoginName, null, authenticationInformation,
                userManagementConfigurationSetting);
            auditTrailSession.UserId = authenticationProcessInformation.AuthenticationUserInformation?.UserId;
            auditTrailSession.UserLoginName = authenticationProcessInformation.AuthenticationUserInformation?.UserLoginName;

            if (authenticationInformation != null)
            {
                var loginAttemptStoreSucceeded = await _storeUserLoginAttemptDataAccessService.TryStoreLoginAttemptAsync(authenticationProcessInformation.AuthenticationResultInformation, cancellationToken);
                if (!loginAttemptStoreSucceeded) throw new ApplicationException(MessageIdsStringResources.UserAuthenticationService_LoginFailure);
            }

            databaseStoreService.Commit();

            return authenticationProcessInformation;
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();
            _logger.Error(e, $"Failure while auto logging-in user with ID \"{autoLoginUserId}\" async.");
            throw;
        }
    }

    public void LogoutCurrentUser()
    {
    }

    /// <summary>
    /// Decides the outcome in a fixed order: unknown user, corrupt account without salt, active
    /// lock, then the password. Earlier checks win, so a locked account is refused even with the
    /// right password and its failure counter is not touched. Only the success path returns user
    /// information.
    /// </summary>
    private (AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation)
        TryAuthenticateUser(Guid? autoLoginUserId, string? loginName, string? password,
            DtoAuthorizationInformation? dtoUserAuthenticationInformation, UserManagementConfiguration userManagementConfigurationSetting)
    {
        // Callers pass the configuration they loaded inside the transaction, so the lock length
        // and failure maximum are read once per login.
        if (userManagementConfigurationSetting == null) throw new ArgumentNullException(nameof(userManagementConfigurationSetting));

        if (string.IsNullOrWhiteSpace(loginName) || dtoUserAuthenticationInformation == null)
        {
            // No counter or lock changes are made for an unknown user.
            return (_authenticationResultInformationCreationService.CreateNotExistingUser(loginName, autoLoginUserId), null);
        }

        if (dtoUserAuthenticationInformation.PasswordSalt == null)
        {
            // Without a salt the password cannot be hashed, so the account is reported as corrupt
            // before the lock check.
            _logger.Error($"Detected user account \"{dtoUserAuthenticationInformation.UserId}\" without salt");
            return (_authenticationResultInformationCreationService.CreateCorruptUserAccount(dtoUserAuthenticationInformation), null);
        }

        // Throws for a record whose user id is empty, which the callers' catch turns into a
        // rollback.
        var userIsLocked = _userLockValidationService.IsUserLocked(dtoUserAuthenticationInformation);
        if (userIsLocked)
        {
            // Remaining minutes are rounded up: a lock ending 90 seconds from now gives 1.5
            // minutes and is reported as 2.
            var lockEndTimeStamp = (dtoUserAuthenticationInformation.UserLockTimeStamp ?? _dateTimeService.Now)
                .AddMilliseconds(userManagementConfigurationSetting.UserAccountLockingTimeSpanMs);
            var remainingLockTimeSpan = lockEndTimeStamp - _dateTimeService.Now;
            var remainingLockTimeMinutes = (int)Math.Ceiling(remainingLockTimeSpan.TotalMinutes);

            return (_authenticationResultInformationCreationService.CreateUserAccountLocked(dtoUserAuthenticationInformation, remainingLockTimeMinutes), null);
        }

        // Reaching this point means any stored lock has expired. It is cleared on the record
        // before the password check, so it is gone whether the password is right or wrong.
        if (dtoUserAuthenticationInformation.UserLockTimeStamp != null)
        {
            dtoUserAuthenticationInformation.UserLockTimeStamp = null;
        }

        // Auto-login counts as correct with no password. A name login fails when the stored hash
        // is null or empty, and otherwise needs the rehashed password to match it.
        var passwordCorrect = autoLoginUserId != null ||
                              (!string.IsNullOrEmpty(dtoUserAuthenticationInformation.EncryptedPassword)
                               && _passwordValidationService.IsPasswordValid(dtoUserAuthenticationInformation.EncryptedPassword,
                                   password, dtoUserAuthenticationInformation.PasswordSalt.Value));

        if (!passwordCorrect)
        {
            // A missing counter counts as zero, so a first failure gives 1.
            var loginAttempts = (dtoUserAuthenticationInformation.LoginAttempts ?? 0) + 1;
            dtoUserAuthenticationInformation.LoginAttempts = loginAttempts;

            // The lock triggers when the incremented count equals the maximum: with a maximum of
            // 3, the third failure in a row clears the counter and locks the account from now.
            if (dtoUserAuthenticationInformation.LoginAttempts == userManagementConfigurationSetting.MaximumFailedLogins)
            {
                dtoUserAuthenticationInformation.LoginAttempts = null;
                dtoUserAuthenticationInformation.UserLockTimeStamp = _dateTimeService.Now;
                var lockEndTimeStamp =
                    dtoUserAuthenticationInformation.UserLockTimeStamp.Value.AddMilliseconds(
                        userManagementConfigurationSetting.UserAccountLockingTimeSpanMs);
                var remainingLockTimeSpan = lockEndTimeStamp - _dateTimeService.Now;
                // Computed from the fresh lock, so 900000 ms configured is reported as 15 minutes.
                var remainingLockTimeMinutes = (int)Math.Ceiling(remainingLockTimeSpan.TotalMinutes);
                return (_authenticationResultInformationCreationService.CreateUserAccountLocked(dtoUserAuthenticationInformation, remainingLockTimeMinutes), null);
            }

            // With a maximum of 3 and a first failure, 1 attempt is reported with 2 remaining.
            var loginAttemptsRemaining = userManagementConfigurationSetting.MaximumFailedLogins - loginAttempts;
            return (_authenticationResultInformationCreationService.CreateBadUserNameOrPassword(dtoUserAuthenticationInformation, loginAttempts, loginAttemptsRemaining), null);
        }

        // A successful login resets the failure counter, and the returned user information is
        // stamped with the current time.
        dtoUserAuthenticationInformation.LoginAttempts = null;
        var authenticationInformation = _authenticationInformationCreationService.Create(dtoUserAuthenticationInformation, _dateTimeService.Now);
        return (_authenticationResultInformationCreationService.CreateSuccessfully(dtoUserAuthenticationInformation), authenticationInformation);
    }
}
