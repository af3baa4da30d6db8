/*
 * Looks up the identifier of the synchronization record for the configurations data store, in a
 * blocking and an asynchronous form that share one flow. Each gets the configurations data store
 * service from the factory, starts it, loads the record under the configurations store key and
 * commits. A data store failure is rolled back, logged and turned into a null result; any other
 * exception is rolled back, logged and rethrown.
 */
namespace QuareVel.DatabaseSynchronizationManagement.Services;

using System;

using QuareVel.DatabaseSynchronizationManagement.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.DatabaseSynchronizationManagement.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System.Threading.Tasks;
using System.Threading;

internal class DatabaseSynchronizationInformationService : IProvideDatabaseSynchronizationInformationService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly ILoadDatabaseSynchronizationDataAccessService _loadDatabaseSynchronizationDataAccessService;

    public DatabaseSynchronizationInformationService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, ILoadDatabaseSynchronizationDataAccessService loadDatabaseSynchronizationDataAccessService)
    {
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadDatabaseSynchronizationDataAccessService = loadDatabaseSynchronizationDataAccessService ?? throw new ArgumentNullException(nameof(loadDatabaseSynchronizationDataAccessService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public Guid? Get(Guid dataStoreId)
    {
        // Stays null when no record is found or when a data store failure is swallowed below, so
        // callers must treat null as unknown.
        Guid? configurationDataStoreId = null;

        var configurationsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // The load sits between Start and Commit, so a failure anywhere in it reaches the
            // rollback in the handlers below.
            configurationsDatabaseStoreService.Start(null);

            // The null-conditional gives null instead of throwing when the load returns no record.
            configurationDataStoreId = _loadDatabaseSynchronizationDataAccessService.Load(DependencyRegistrationServices.DataStoreConfigurations)?.Id;

            configurationsDatabaseStoreService.Commit();
        }
        catch (DataStoreException x)
        {
            configurationsDatabaseStoreService.Rollback();
            _logger.Error(x, "Data store failure while loading configurations database synchronization.");
        }
        catch (Exception e)
        {
            configurationsDatabaseStoreService.Rollback();
            _logger.Error(e, "Data store failure while loading configurations database synchronization.");
            throw;
        }

        return configurationDataStoreId;
    }

    public async Task<Guid?> GetAsync(Guid dataStoreId, CancellationToken cancellationToken)
    {
        Guid? configurationDataStoreId = null;

        var configurationsDatabaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            configurationsDatabaseStoreService.Start(null);

            // Same flow as Get; the token goes only to the load, while Start, Commit and Rollback
            // run synchronously and take no token.
            configurationDataStoreId = (await _loadDatabaseSynchronizationDataAccessService.LoadAsync(DependencyRegistrationServices.DataStoreConfigurations, cancellationToken))?.Id;

            configurationsDatabaseStoreService.Commit();
        }
        catch (DataStoreException x)
        {
            configurationsDatabaseStoreService.Rollback();
            _logger.Error(x, "Data store failure while loading configurations database synchronization.");
        }
        catch (Exception e)
        {
            configurationsDatabaseStoreService.Rollback();
            _logger.Error(e, "Data store failure while loading configurations database synchronization.");
            throw;
        }

        return configurationDataStoreId;
    }
}
