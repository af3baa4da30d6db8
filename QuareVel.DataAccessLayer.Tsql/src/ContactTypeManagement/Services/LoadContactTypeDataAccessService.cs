/*
 * Reads ContactType rows from the Tsql-configured database store, either all of them or those of
 * one relation type, each optionally narrowed by IsActive. Every public method starts a store,
 * asks GetLoadContactTypesCommand for a select command, and hands it to the store's entity
 * provider for ContactType. The synchronous and asynchronous pairs differ only in calling Get or
 * GetAsync. Failures are logged with a message naming the query and rethrown.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AdoNetCore.Contracts.Services.DataStore;
using QuareVel.AdoNetCore.Contracts.Services.DML;
using QuareVel.DataAccessLayer.Contracts.ContactTypeManagement.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataAccessLayer.Tsql.ContactTypeManagement.Services
{
  internal class LoadContactTypeDataAccessService : ILoadContactTypeDataAccessService
  {
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    public LoadContactTypeDataAccessService(
      ILogFactoryService logFactoryService,
      IProvideDataStoreFactoryService dataStoreFactoryService)
    {
      if (logFactoryService == null)
      {
        throw new ArgumentNullException(nameof(logFactoryService));
      }

      _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));

      _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Loads a <see cref="ContactType"/>.
    /// </summary>
    /// <param name="isActive">Load the contact types by is active, if null no filter is applied.</param>
    public System.Collections.Generic.IEnumerable<ContactType> Load(bool? isActive)
    {
      // As in the other methods, the store is started before the try block, so errors while
      // starting it bypass this logging.
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
        // Passing null as the relation type leaves the Type column unfiltered, and a null isActive
        // likewise leaves IsActive unfiltered. So Load(null) adds no condition at all.
        var selectCommand = GetLoadContactTypesCommand(dataStorageProvider, null, isActive);
        var entitiesList = dataStorageProvider.GetEntitiesProviderService<ContactType>();

        var entities = entitiesList.Get(selectCommand);

        // The entity provider's result is returned as is; no copy, ordering or further filtering
        // is applied here.
        return entities;
      }
      catch (Exception ex)
      {
        _logger.Error(ex, "Failure while loading all contact types.");
        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of Load with the same filters; the token goes to GetAsync only.
    /// </summary>
    public async Task<System.Collections.Generic.IEnumerable<ContactType>> LoadAsync(bool? isActive, CancellationToken cancellationToken)
    {
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
        var selectCommand = GetLoadContactTypesCommand(dataStorageProvider, null, isActive);
        var entitiesList = dataStorageProvider.GetEntitiesProviderService<ContactType>();

        var entities = await entitiesList.GetAsync(selectCommand, cancellationToken);

        return entities;
      }
      catch (Exception ex)
      {
        _logger.Error(ex, "Failure while loading all contact types (async).");
        throw;
      }
    }

    /// <summary>
    /// Loads contact types by contact relation type.
    /// </summary>
    /// <param name="relationType">The relation type of the contact type.</param>
    /// <param name="isActive">Only active contact types?</param>
    public System.Collections.Generic.IEnumerable<ContactType> LoadByRelationType(ContactRelationType relationType, bool? isActive)
    {
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
        var selectCommand = GetLoadContactTypesCommand(dataStorageProvider, relationType, isActive);
        var entitiesList = dataStorageProvider.GetEntitiesProviderService<ContactType>();

        var entities = entitiesList.Get(selectCommand);

        return entities;
      }
      catch (Exception ex)
      {
        _logger.Error(ex, $"Failure while loading contact types with ContactRelationType \"{relationType}\".");

        throw;
      }
    }

    /// <summary>
    /// Asynchronous form of LoadByRelationType; the relation type and isActive filters are built
    /// exactly as in the synchronous method.
    /// </summary>
    public async Task<System.Collections.Generic.IEnumerable<ContactType>> LoadByRelationTypeAsync(ContactRelationType relationType, bool? isActive, CancellationToken cancellationToken)
    {
      var dataStorageProvider = _dataStoreFactoryService.GetStarted<IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);

      try
      {
        var selectCommand = GetLoadContactTypesCommand(dataStorageProvider, relationType, isActive);
        var entitiesList = dataStorageProvider.GetEntitiesProviderService<ContactType>();

        var entities = await entitiesList.GetAsync(selectCommand, cancellationToken);

        return entities;
      }
      catch (Exception ex)
      {
        _logger.Error(ex, $"Failure while loading contact types with ContactRelationType \"{relationType}\" (async).");

        throw;
      }
    }

    /// <summary>
    /// Builds a select over all ContactType columns and adds an equality condition for each filter
    /// argument that has a value. Example: a relation type with isActive false gives conditions on
    /// Type and on IsActive equal to false. Both arguments null gives no condition.
    /// </summary>
    private IDbCommand GetLoadContactTypesCommand(IProvideDatabaseDataStoreService databaseStoreService, ContactRelationType? contactRelationType, bool? isActive)
    {
      if (databaseStoreService == null)
      {
        throw new ArgumentNullException(nameof(databaseStoreService));
      }

      // Get a service instance that can build simple insert, select, update and delete queries
      // without coding them manually.
      IProvideDataManipulationCommandService<ContactType> dbCommandHandler =
        databaseStoreService.GetDataManipulationService<ContactType>()
          .UseAllColumns();

      // These calls act on dbCommandHandler itself without reassigning it, and that same instance
      // builds the command below. Any filter must therefore be added before GetSelectCommand is
      // called.
      if (contactRelationType != null)
      {
        dbCommandHandler.WhereColumnValue(ct => ct.Type, contactRelationType);
      }

      if (isActive != null)
      {
        // This branch runs only when isActive holds true or false, and the nullable value is
        // passed on as the compared value.
        dbCommandHandler.WhereColumnValue(ct => ct.IsActive, isActive);
      }

      var selectCommand =
        dbCommandHandler.GetSelectCommand(databaseStoreService);

      return selectCommand;
    }
  }
}
