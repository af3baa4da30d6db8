/*
 * Reports whether any user returned by the user list loader has the standard local administrator
 * profile. The read happens inside a data store session that is committed on success and rolled
 * back on failure. The sync and async methods follow the same steps; only the async one awaits the
 * load and passes the cancellation token.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;

using PATH.DataExchange.PRISARIA.England.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.UserManagement;

/// <summary>Verifies whether any user account with an administrative user profile is active.</summary>
internal class S4HActiveAdministrativeUserAccountVerificationService : IVerifyActiveAdministrativeUserAccountService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Loader whose results are scanned; both methods pass true as its boolean argument.
    /// </summary>
    private readonly ILoadUserListService _loadUsersService;


    public S4HActiveAdministrativeUserAccountVerificationService(ILogFactoryService logFactoryService,
        IProvideDataStoreFactoryService dataStoreFactoryService, ILoadUserListService loadUsersService)
    {
        if(logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadUsersService = loadUsersService ?? throw new ArgumentNullException(nameof(loadUsersService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }


    /// <inheritdoc />
    public bool IsAnyAdministrativeUserAccountActive()
    {
        // The data store service is fetched from the factory on each call using the data store
        // configurations signature, and Start must come before the load.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.Signatures.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            var users = _loadUsersService.Load(true);

            // Only the standard local administrator profile id counts; an empty list gives false.
            var result = users.Any(u => u.ProfileId == QuareVel.Signatures.StandardLocalAdminProfileId);

            databaseStoreService.Commit();

            return result;
        }
        catch(Exception exception)
        {
            // Rollback runs before logging, and the original exception is then rethrown. If
            // Rollback itself throws, that exception replaces the original and nothing is logged.
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while loading active administrative users.");
            throw;
        }
    }


    /// <inheritdoc />
    public async Task<bool> IsAnyAdministrativeUserAccountActiveAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(QuareVel.Signatures.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            var users = await _loadUsersService.LoadAsync(true, cancellationToken);

            // Here a null entry counts as a non-match through ?., unlike in the sync method.
            var result = users.Any(u => u?.ProfileId == QuareVel.Signatures.StandardLocalAdminProfileId);

            databaseStoreService.Commit();

            return result;
        }
        catch(Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while loading active administrative users (async).");
            throw;
        }
    }
}
