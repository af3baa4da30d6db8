namespace QuareVel.DataAccessLayer.Tsql.SystemConfigurationManagement
{
  /// <summary>
  /// Represents the load system configuration data access service for TSQL database.
  /// </summary>
  internal class SystemConfigurationDataAccessLoadService : QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.ILoadSystemConfigurationDataAccessService
  {
    #region Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger? _logger;
    private readonly QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SystemConfigurationDataAccessLoadService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory service that should be used for log creation.</param>
    /// <param name="dataStoreFactoryService">Datastore factory service that should be used.</param>
    public SystemConfigurationDataAccessLoadService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
      QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService)
    {
      if (logFactoryService is null)
      {
        throw new System.ArgumentNullException(nameof(logFactoryService));
      }
      this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
      this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods implementation

    /// <summary>
    /// Loads next available system configuration by given key, if the key is null all system configurations are loaded.
    /// </summary>
    /// <param name="componentId">Component id of the registered component system configuration.</param>
    /// <param name="key">System configuration key parameter.</param>
    /// <returns>Returns the list of system configurations.</returns>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Is thrown when accessing the data store fails.</exception>
    public System.Collections.Generic.IEnumerable<QuareVel.SystemConfigurationManagement.Model.SystemConfiguration> LoadSystemConfigurations(System.Guid componentId,
      string key)
    {
      // A null key is passed on unchanged to the Key filter. The documentation says that loads all
      // configurations, but that depends on how WhereColumnValue handles null.
      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        var dbCommand = GetLoadSystemConfigurationCommand(databaseStoreService, componentId, key);
        var entityService = databaseStoreService.GetEntitiesProviderService<QuareVel.SystemConfigurationManagement.Model.SystemConfiguration>();
        // The result is returned as given by the entity provider. Whether it is already
        // materialised or still lazy is decided there.
        var systemConfiguration = entityService.Get(dbCommand);

        return systemConfiguration;
      }
      catch (System.Exception ex)
      {
        // Component id and key are put into the message, so a failed lookup can be traced to its
        // exact filter.
        _logger.Error(ex, $"Failure while loading SystemConfiguration ComponentId {componentId} and Key {key} from database.");
        throw;
      }
    }

    /// <summary>
    /// Loads next available system configuration by given key async, if the key is null all system configurations are loaded.
    /// </summary>
    /// <param name="componentId">Component id of the registered component system configuration.</param>
    /// <param name="key">System configuration key parameter.</param>
    /// <param name="cancellationToken">Token for cancelling the waiter.</param>
    /// <returns>Returns the list of system configurations.</returns>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Is thrown when accessing the data store fails.</exception>
    public async System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<QuareVel.SystemConfigurationManagement.Model.SystemConfiguration>> LoadSystemConfigurationsAsync(System.Guid componentId,
      string key,
      System.Threading.CancellationToken cancellationToken)
    {
      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        var dbCommand = GetLoadSystemConfigurationCommand(databaseStoreService, componentId, key);
        var entityService = databaseStoreService.GetEntitiesProviderService<QuareVel.SystemConfigurationManagement.Model.SystemConfiguration>();
        // The cancellation token is passed to the provider, so a cancellation surfaces as an
        // exception that is logged and rethrown.
        var systemConfiguration = await entityService.GetAsync(dbCommand, cancellationToken);

        return systemConfiguration;
      }
      catch (System.Exception ex)
      {
        _logger.Error(ex, $"Failure while loading SystemConfiguration ComponentId {componentId} and Key {key} from database async.");

        throw;
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Builds a SELECT of all columns, filtered on ComponentId and then Key. Unlike the other
    /// builders this one is an instance method and does not check the key.
    /// </summary>
    private System.Data.IDbCommand GetLoadSystemConfigurationCommand(QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService databaseStoreService,
      System.Guid componentId,
      string key)
    {
      if (databaseStoreService is null)
      {
        throw new System.ArgumentNullException(nameof(databaseStoreService));
      }

      var dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.SystemConfigurationManagement.Model.SystemConfiguration>();
      var dbCommand = dataManipulationService.UseAllColumns()
        .WhereColumnValue(d => d.ComponentId, componentId)
        .WhereColumnValue(d => d.Key, key)
        .GetSelectCommand(databaseStoreService);

      return dbCommand;
    }
    #endregion
  }
}
