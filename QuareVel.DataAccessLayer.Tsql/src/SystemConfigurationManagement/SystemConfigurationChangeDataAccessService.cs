namespace QuareVel.DataAccessLayer.Tsql.SystemConfigurationManagement
{
  /// <summary>
  /// Represents the change system configuration data access service for TSQL database.
  /// </summary>
  internal class SystemConfigurationChangeDataAccessService : QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.IChangeSystemConfigurationDataAccessService
  {
    #region Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger? _logger;
    private readonly QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SystemConfigurationChangeDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory service that should be used for log creation.</param>
    /// <param name="dataStoreFactoryService">Datastore factory service that should be used.</param>
    public SystemConfigurationChangeDataAccessService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
      QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService)
    {
      if (logFactoryService is null)
      {
        throw new System.ArgumentNullException(nameof(logFactoryService));
      }
      // The data store factory is kept for every call, so a null value is refused before anything
      // is built.
      this._dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
      this._logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Methods implementation

    /// <summary>
    /// Changes system configuration.
    /// </summary>
    /// <param name="systemConfiguration">System configuration that should be changed.</param>
    /// <exception cref="System.ArgumentNullException">Thrown in case that <paramref name="systemConfiguration"/> parameter is null.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Is thrown when accessing the data store fails.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException">Is thrown when wrong token is given.</exception>
    public void ChangeSystemConfiguration(QuareVel.SystemConfigurationManagement.Model.SystemConfiguration systemConfiguration)
    {
      if (systemConfiguration is null)
      {
        throw new System.ArgumentNullException(nameof(systemConfiguration));
      }

      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        // The command is built inside the try block, so failures while building it are logged too.
        var dbCommand = GetUpdateSystemConfigurationCommand(databaseStoreService, systemConfiguration);
        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
      }
      catch (System.Exception ex) when ((ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException)) &&
        (ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException)))
      {
        // Only unexpected exceptions reach this point. They are logged and rethrown unchanged.
        _logger.Error(ex, "Failure while storing system configuration.");
        throw;
      }
    }

    /// <summary>
    /// Changes system configuration.
    /// </summary>
    /// <param name="systemConfiguration">System configuration that should be changed.</param>
    /// <param name="cancellationToken">Token for cancelling the waiter.</param>
    /// <returns>Returns the task.</returns>
    /// <exception cref="System.ArgumentNullException">Thrown in case that <paramref name="systemConfiguration"/> parameter is null.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException">Is thrown when wrong token is given.</exception>
    public async System.Threading.Tasks.Task ChangeSystemConfigurationAsync(QuareVel.SystemConfigurationManagement.Model.SystemConfiguration systemConfiguration,
      System.Threading.CancellationToken cancellationToken)
    {
      if (systemConfiguration is null)
      {
        throw new System.ArgumentNullException(nameof(systemConfiguration));
      }

      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        var dbCommand = GetUpdateSystemConfigurationCommand(databaseStoreService, systemConfiguration);
        await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
      }
      catch (System.Exception ex) when ((ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException)) &&
        (ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException)))
      {
        // The message says async so the log shows which path failed.
        _logger.Error(ex, "Failure while storing system configuration async.");
        throw;
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Only the Value column is updated. Key and ComponentId stay as they are, and the row is
    /// matched by both ComponentId and Id.
    /// </summary>
    private static System.Data.IDbCommand GetUpdateSystemConfigurationCommand(QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService databaseStoreService,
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

      var dataManipulationService = databaseStoreService.GetDataManipulationService<QuareVel.SystemConfigurationManagement.Model.SystemConfiguration>();
      // If no row matches both filters, whether anything is reported depends on the execution
      // service. Nothing here checks the affected row count.
      var dbCommand = dataManipulationService.UseColumn(sc => sc.Value)
        .WhereColumnValue(sc => sc.ComponentId, systemConfiguration.ComponentId)
        .WhereColumnValue(sc => sc.Id, systemConfiguration.Id)
        .GetUpdateCommand(databaseStoreService, systemConfiguration);

      return dbCommand;
    }
    #endregion
  }
}
