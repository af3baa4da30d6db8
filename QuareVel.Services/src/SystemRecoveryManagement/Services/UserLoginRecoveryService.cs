/*
 * Recovers the administrator login by resetting the administrator user profile and then the
 * predefined admin account, inside one data store transaction started with a recovery console
 * audit trail session. Both resets must report success before Commit. A false result or an
 * exception inside the transaction rolls back and yields false, so callers get a plain success
 * flag.
 */
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.SystemRecoveryManagement.Services;

internal class UserLoginRecoveryService : IProvideUserLoginRecoveryService
{
    private readonly ILogger _logger;
    
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    
    private readonly IResetUserAccountService _userAccountResetService;
    private readonly ProfileManagement.Contracts.Services.IResetUserProfileService _userProfileResetService;
    
    private readonly Calendar.Contracts.Services.IProvideDateTimeInformation _dataDateTimeInformationService;


    public UserLoginRecoveryService(
        ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IResetUserAccountService userAccountResetService,
        ProfileManagement.Contracts.Services.IResetUserProfileService userProfileResetService,
        Calendar.Contracts.Services.IProvideDateTimeInformation dataDateTimeInformationService)
    {
        // The log factory serves only to create the logger and is not stored, hence the separate
        // null check.
        if (logFactoryService == null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _userAccountResetService = userAccountResetService ?? throw new ArgumentNullException(nameof(userAccountResetService));
        _userProfileResetService = userProfileResetService ?? throw new ArgumentNullException(nameof(userProfileResetService));
        _dataDateTimeInformationService = dataDateTimeInformationService ?? throw new ArgumentNullException(nameof(dataDateTimeInformationService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }


    public bool TryRecoverAdministrativeUserAccount(string password)
    {
        // A fresh session with a new Guid and the current time from the date time service is
        // handed to Start, tying this transaction to the recovery console origin.
        var auditTrailSession = new AuditTrail.Contracts.Model.AuditTrailSession()
        {
            Id = Guid.NewGuid(),
            Origin = AuditTrail.Contracts.Model.AuditTrailSignatures.SessionOriginRecoveryConsoleRecoveryExecution,
            Timestamp = _dataDateTimeInformationService.Now
        };
        
        var databaseStore = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);
        
        
        try
        {
            databaseStore.Start(auditTrailSession);
            
            // The profile is reset before the account. If the profile reset fails, the account
            // reset is never attempted and the profile work is rolled back.
            var profileReset = _userProfileResetService.TryResetAdministratorUserProfile();
            if (profileReset == false)
            {
                databaseStore.Rollback();
                return false;
            }
            
            var adminReset = _userAccountResetService.TryResetPredefinedAdminAccount(password);
            if (adminReset == false)
            {
                databaseStore.Rollback();
                return false;
            }
            
            databaseStore.Commit();
        }
        catch (Exception exception)
        {
            // If Commit itself throws, this catch still calls Rollback. The exception is logged
            // and swallowed, unlike in the configuration loader, which rethrows.
            databaseStore.Rollback();
            
            _logger.Error(exception, "Failure while recovering administrative user account");
            return false;
        }

        return true;
    }
}
