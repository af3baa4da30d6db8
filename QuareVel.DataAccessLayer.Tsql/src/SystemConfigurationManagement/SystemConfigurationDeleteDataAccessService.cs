namespace QuareVel.DataAccessLayer.Tsql.SystemConfigurationManagement
{
  /// <summary>
  /// Represents the delete system configuration data access service for TSQL database.
  /// </summary>
  internal class SystemConfigurationDeleteDataAccessService : QuareVel.DataAccessLayer.Contracts.SystemConfigurationManagement.Services.IDeleteSystemConfigurationAccessService
  {
    #region Fields

    private readonly QuareVel.Logger.Contracts.Services.ILogger? _logger;
    private readonly QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SystemConfigurationDeleteDataAccessService"/> class.
    /// </summary>
    /// <param name="logFactoryService">Log factory service that should be used for log creation.</param>
    /// <param name="dataStoreFactoryService">Datastore factory service that should be used.</param>
    public SystemConfigurationDeleteDataAccessService(QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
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
    /// Deletes an existing system configuration.
    /// </summary>
    /// <param name="systemConfiguration">System configuration that should be deleted.</param>
    /// <exception cref="System.ArgumentNullException">Thrown in case that <paramref name="systemConfiguration"/> parameter is null.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Is thrown when accessing the data store fails.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException">Is thrown when wrong token is given.</exception>
    public void DeleteSystemConfiguration(QuareVel.SystemConfigurationManagement.Model.SystemConfiguration systemConfiguration)
    {
      if (systemConfiguration is null)
      {
        throw new System.ArgumentNullException(nameof(systemConfiguration));
      }

      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        // The command is built inside the try block, so failures while building it are logged too.
        var dbCommand = GetDeleteSystemConfigurationCommand(databaseStoreService, systemConfiguration);
        databaseStoreService.GetDbCommandExecutionService().ExecuteNonQuery(dbCommand);
      }
      catch (System.Exception ex) when ((ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException)) &&
        (ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException)))
      {
        _logger.Error(ex, "Failure while deleting system configuration.");
        throw;
      }
    }

    /// <summary>
    /// Deletes an existing system configuration.
    /// </summary>
    /// <param name="systemConfiguration">System configuration that should be deleted.</param>
    /// <param name="cancellationToken">Token for cancelling the waiter.</param>
    /// <exception cref="System.ArgumentNullException">Thrown in case that <paramref name="systemConfiguration"/> parameter is null.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreException">Is thrown when accessing the data store fails.</exception>
    /// <exception cref="QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException">Is thrown when wrong token is given.</exception>
    public async System.Threading.Tasks.Task DeleteSystemConfigurationAsync(QuareVel.SystemConfigurationManagement.Model.SystemConfiguration systemConfiguration,
      System.Threading.CancellationToken cancellationToken)
    {
      if (systemConfiguration is null)
      {
        throw new System.ArgumentNullException(nameof(systemConfiguration));
      }

      var databaseStoreService = _dataStoreFactoryService.GetStarted<QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService>(DependencyRegistrationDataAccessServiceTsql.DataStoreConfigurations);
      try
      {
        var dbCommand = GetDeleteSystemConfigurationCommand(databaseStoreService, systemConfiguration);
        await databaseStoreService.GetDbCommandExecutionService().ExecuteNonQueryAsync(dbCommand, cancellationToken);
      }
      catch (System.Exception ex) when ((ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreException)) &&
        (ex.GetType() != typeof(QuareVel.DataStore.Contracts.Model.DataStoreConcurrencyException)))
      {
        // The message says async so the log shows which path failed.
        _logger.Error(ex, "Failure while deleting system configuration async.");
        throw;
      }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Deletes only the row whose Id and ComponentId both match, so an Id under another component
    /// is left alone. Key and Value are not used in the filter.
    /// </summary>
    private static System.Data.IDbCommand GetDeleteSystemConfigurationCommand(QuareVel.AdoNetCore.Contracts.Services.DataStore.IProvideDatabaseDataStoreService databaseStoreService,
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
      // No columns are selected before the filters, because a DELETE needs only the WHERE clause.
      var dbCommand = dataManipulationService.WhereColumnValue(sc => sc.Id, systemConfiguration.Id)
        .WhereColumnValue(sc => sc.ComponentId, systemConfiguration.ComponentId)
        .GetDeleteCommand(databaseStoreService);
      return dbCommand;
    }

    #endregion
  }
}
