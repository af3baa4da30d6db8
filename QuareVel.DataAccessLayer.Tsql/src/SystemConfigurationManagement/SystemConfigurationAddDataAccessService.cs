namespace QuareVel.DataAccessLayer.Tsql.SystemConfigurationManagement
{
  /// <summary>
  /// Represents the add system configuration data access service for TSQL database.
  /// </summary>
  internal class SystemConfigurationAddDataAccessService : QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.IAddSystemConfigurationAccessService
  {
    #region Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger? _logger;
    private readonly QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SystemConfigurationAddDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory service that should be used for log creation.</param>
    /// <param name="dataStoreFactoryService">Datastore factory service that should be used.</param>
    public SystemConfigurationAddDataAccessService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
      QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService)
    {
      // The factory is checked here because it is used only once, to create the logger, and is not
      // kept afterwards.
      if (logFactoryService is null)
      {
        throw new System.ArgumentNullException(nameof(logFactoryService));
      }
      // The data store factory is kept for every call, so a null value is refused before anything
      // is built.
      this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
      // The logger uses the shared logger name, so all configuration services write to the same
      // log.
      this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods implementation

    /// <summary>
    /// Adds a new system configuration.
    /// </summary>
    /// <param name="systemConfiguration">System configuration that should be added.</param>
    /// <exception cref="System.ArgumentNullException">Thrown in case that <paramref name="systemConfiguration"/> parameter is null.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Is thrown when accessing the data store fails.</exception>
    public void AddSystemConfiguration(QuareVel.SystemConfigurationManagement.Model.SystemConfiguration systemConfiguration)
    {
      if (systemConfiguration is null)
      {
        throw new System.ArgumentNullException(nameof(systemConfiguration));
      }

      // A started data store is fetched on each call with the shared Tsql configuration, so this
      // service holds no connection state between calls.
      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        // The command is built inside the try block, so mapping failures are logged as well as
        // execution failures.
        var dbCommand = GetDbCommand(databaseStoreService, systemConfiguration);
        databaseStoreService.GetDbCommandExecutionService()
          .ExecuteNonQuery(dbCommand);
      }
      catch (System.Exception ex)
      {
        // Every exception is logged and then rethrown unchanged, so callers still receive the
        // original type and stack.
        _logger.Error(ex, "Failure while storing new system configuration.");
        throw;
      }
    }

    /// <summary>
    /// Adds a new system configuration.
    /// </summary>
    /// <param name="systemConfiguration">System configuration that should be added.</param>
    /// <param name="cancellationToken">Token for cancelling the waiter.</param>
    /// <exception cref="System.ArgumentNullException">Thrown in case that <paramref name="systemConfiguration"/> parameter is null.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Is thrown when accessing the data store fails.</exception>
    public async System.Threading.Tasks.Task AddSystemConfigurationAsync(QuareVel.SystemConfigurationManagement.Model.SystemConfiguration systemConfiguration,
      System.Threading.CancellationToken cancellationToken)
    {
      if (systemConfiguration is null)
      {
        throw new System.ArgumentNullException(nameof(systemConfiguration));
      }

      // The async path uses the same store lookup and command as the synchronous one; only the
      // execution is awaited.
      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        var dbCommand = GetDbCommand(databaseStoreService, systemConfiguration);
        await databaseStoreService.GetDbCommandExecutionService()
          .ExecuteNonQueryAsync(dbCommand, cancellationToken);
      }
      catch (System.Exception ex)
      {
        _logger.Error(ex, "Failure while storing new system configuration.");
        throw;
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Builds an INSERT covering every mapped column of the entity, so Id, ComponentId, Key and
    /// Value all come from the given object.
    /// </summary>
    private static System.Data.IDbCommand GetDbCommand(QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService databaseStoreService,
      QuareVel.SystemConfigurationManagement.Model.SystemConfiguration systemConfiguration)
    {
      if (databaseStoreService is null)
      {
        throw new System.ArgumentNullException(nameof(databaseStoreService));
      }
      if (systemConfiguration is null)
      {
        throw new System.ArgumentNullException(nameof(systemConfiguration));
      }

      // The manipulation service is typed on the entity, and the column mapping comes from that
      // type.
      var dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.SystemConfigurationManagement.Model.SystemConfiguration>();
      var dbCommand = dataManipulationService.UseAllColumns()
        .GetInsertCommand(databaseStoreService, systemConfiguration);

      return dbCommand;
    }
    #endregion
  }
}
