/*
 * Reads the DatabaseSynchronization record of a given data store, and tells whether two data store
 * IDs point at the same database. Load and LoadAsync start the store named by the ID, select all
 * columns through GetLoadDatabaseSynchronizationCommand and return the first mapped entity; errors
 * are logged and rethrown. AreSameDataStore opens neither store. Instead it compares their stored
 * connection information, read through a service chosen in the constructor by the configured
 * storage type.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.AdoNetCore.Contracts.Services.Entities;
using QuareVel.DataAccessLayer.Contracts.DatabaseSynchronizationManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using DatabaseSynchronizationModel = QuareVel.DatabaseSynchronizationManagement.Model.DatabaseSynchronization;

namespace QuareVel.DataAccessLayer.Tsql.DatabaseSynchronizationManagement
{
  internal class DatabaseSynchronizationDataAccessLoadService : ILoadDatabaseSynchronizationDataAccessService
  {
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    /// <summary>
    /// Chosen once per instance at construction; every AreSameDataStore call reads connection
    /// details through it.
    /// </summary>
    private readonly IProvideDataStoreConnectionInformationService
      _provideDataStoreConnectionInformationService;

    public DatabaseSynchronizationDataAccessLoadService(
      ILogFactoryService logFactoryService,
      ITypeResolverService typeResolverService,
      IProvideConnectionInformationStorageTypeService dataStoreStorageTypeService,
      IProvideDataStoreFactoryService dataStoreFactoryService)
    {
      if (typeResolverService == null)
      {
        throw new ArgumentNullException(nameof(typeResolverService));
      }

      if (dataStoreStorageTypeService == null)
      {
        throw new ArgumentNullException(nameof(dataStoreStorageTypeService));
      }

      if (logFactoryService == null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
      // The connection information service is resolved using the storage type value returned by
      // dataStoreStorageTypeService. Which implementation loads connection details therefore
      // follows that configuration, not a direct constructor dependency.
      _provideDataStoreConnectionInformationService =
        typeResolverService
          .Resolve<IProvideDataStoreConnectionInformationService>(
            dataStoreStorageTypeService.Get());

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Loads a <see cref="DatabaseSynchronizationModel" />.
    /// </summary>
    /// <param name="dataStoreId">The Id of the process data store</param>
    public DatabaseSynchronizationModel Load(Guid dataStoreId)
    {
      // Unlike the contact type services, the store is picked by the caller's dataStoreId rather
      // than by the fixed Tsql configurations. It is started before the try, so failures while
      // starting it are not logged here.
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);

      try
      {
        IDbCommand selectCommand = GetLoadDatabaseSynchronizationCommand(dataStorageProvider);

        IProvideEntitiesService<DatabaseSynchronizationModel> entitiesList =
          dataStorageProvider
            .GetEntitiesProviderService<DatabaseSynchronizationModel>();

        // The select has no condition, so the first returned row is taken and any further rows are
        // ignored. With no rows, FirstOrDefault yields the default value of the model type.
        var entity = entitiesList.Get(selectCommand).FirstOrDefault();

        return entity;
      }
      catch (Exception ex)
      {
        _logger.Error(ex, "Failure while loading DatabaseSynchronization.");
        throw;
      }
    }

    /// <summary>
    /// Loads a <see cref="DatabaseSynchronizationModel" />.
    /// </summary>
    /// <param name="dataStoreId">The Id of the process data store.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    public async Task<DatabaseSynchronizationModel> LoadAsync(Guid dataStoreId, CancellationToken cancellationToken)
    {
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(dataStoreId);
      try
      {
        IDbCommand selectCommand = GetLoadDatabaseSynchronizationCommand(dataStorageProvider);

        IProvideEntitiesService<DatabaseSynchronizationModel> entitiesList =
          dataStorageProvider
            .GetEntitiesProviderService<DatabaseSynchronizationModel>();

        // The awaited call is parenthesised so FirstOrDefault applies to the loaded list, not to
        // the task.
        var entity = (await entitiesList.GetAsync(selectCommand, cancellationToken))
          .FirstOrDefault();

        return entity;
      }
      catch (Exception ex)
      {
        _logger.Error(ex, "Failure while loading DatabaseSynchronization async.");
        throw;
      }
    }

    /// <summary>
    /// Compares two data stores.
    /// </summary>
    /// <param name="dataStoreId1">The ID of the first data store.</param>
    /// <param name="dataStoreId2">The ID of the second data store.</param>
    public bool AreSameDataStore(Guid dataStoreId1, Guid dataStoreId2)
    {
      var dataStoreConnectionInformation1 = _provideDataStoreConnectionInformationService.Load(dataStoreId1);
      var dataStoreConnectionInformation2 = _provideDataStoreConnectionInformationService.Load(dataStoreId2);

      // Provider IDs are compared first, and different providers mean different stores whatever
      // the connection strings say. If both lookups return null, both sides are null here and
      // below, and the method returns true.
      if (dataStoreConnectionInformation1?.ProviderId != dataStoreConnectionInformation2?.ProviderId)
      {
        return false;
      }

      // Connection strings must match apart from letter case, using invariant culture rules.
      // Example: the same provider with "Server=A;Database=X" and "server=a;database=x" gives
      // true, while a changed key order or an extra space gives false.
      return String.Equals(
        dataStoreConnectionInformation1?.ConnectionString,
        dataStoreConnectionInformation2?.ConnectionString,
        StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Gets the load command.
    /// </summary>
    /// <param name="databaseStoreService">The database store service.</param>
    private IDbCommand GetLoadDatabaseSynchronizationCommand(IProvideDatabaseDataStoreService databaseStoreService)
    {
      if (databaseStoreService == null)
      {
        throw new ArgumentNullException(nameof(databaseStoreService));
      }

      IProvideDataManipulationCommandService<DatabaseSynchronizationModel> dbCommandHandler =
        databaseStoreService.GetDataManipulationService<DatabaseSynchronizationModel>();

      // No condition is added, so the command selects every row of the DatabaseSynchronization
      // entity.
      var selectCommand =
        dbCommandHandler.UseAllColumns().GetSelectCommand(databaseStoreService);

      return selectCommand;
    }
  }
}
