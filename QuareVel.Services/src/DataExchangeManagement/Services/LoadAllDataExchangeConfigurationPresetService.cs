using QuareVel.DataExchangeManagement.Model;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchangeManagement.Services;
#region ***LoadAllDataExchangeConfigurationPresetService*******************************************************
/// <summary>
/// A service implementation to load the complete list of <see cref="DataExchangeConfigurationPreset"/>s.
/// </summary>
internal class LoadAllDataExchangeConfigurationPresetService
    : ILoadDataExchangeConfigurationPresetListService
{
    #region fields
    private readonly global::QuareVel.Logger.Contracts.Services.ILogger _logger;
    private readonly global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly global::QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ILoadDataExchangeConfigurationPresetListDataAccessService _loadDataExchangeConfigurationPresetDataAccessService;
    #endregion

    #region constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="LoadAllDataExchangeConfigurationPresetService"/> class.
    /// </summary>
    /// <param name="logFactoryService">An instance of the log factory service of type <see cref="QuareVel.Logger.Contracts.Services.ILogFactoryService"/> to allow logging.</param>
    /// <param name="dataStoreFactoryService">An instance of the data store factory service of type <see cref="QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService"/> to get access to the underlying data store.</param>
    /// <param name="loadDataExchangeConfigurationPresetDataAccessService">An instance of the data access service of type <see cref="QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ILoadDataExchangeConfigurationPresetListDataAccessService"/> for loading all <see cref="QuareVel.DataExchangeManagement.Model.DataExchangeConfigurationPreset"/> from database.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="logFactoryService"/>, <paramref name="dataStoreFactoryService"/> or <paramref name="loadDataExchangeConfigurationPresetDataAccessService"/> is <c>null</c>.</exception>
    public LoadAllDataExchangeConfigurationPresetService(
        global::QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService, 
        global::QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ILoadDataExchangeConfigurationPresetListDataAccessService loadDataExchangeConfigurationPresetDataAccessService)
    {
        // Checked explicitly because the logger is created last, after the other dependencies have
        // been assigned.
        if (logFactoryService is null)
            throw new System.ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        _loadDataExchangeConfigurationPresetDataAccessService = loadDataExchangeConfigurationPresetDataAccessService ?? throw new System.ArgumentNullException(nameof(loadDataExchangeConfigurationPresetDataAccessService));

        _logger = logFactoryService.Create(global::QuareVel.Constants.LoggerName);
    }
    #endregion

    #region methods
    #region public
    #region Load
    /// <summary>
    /// Loads the complete list of all <see cref="DataExchangeConfigurationPreset"/> from database.
    /// </summary>
    /// <returns>The complete list of all <see cref="DataExchangeConfigurationPreset"/> or an empty enumeration.</returns>
    public IEnumerable<DataExchangeConfigurationPreset> Load()
    {
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // The read runs inside a transaction that is committed, so it follows the same pattern
            // as the writes.
            databaseStoreService.StartTransaction();
            IEnumerable<DataExchangeConfigurationPreset>? retVal = _loadDataExchangeConfigurationPresetDataAccessService.LoadDataExchangeConfigurationPresets();
            databaseStoreService.Commit();

            // A null from the data access service becomes an empty collection, so the synchronous
            // Load never returns null.
            return retVal ?? [];
        }
        catch (Exception exception)
        {
            // No DataStoreException is handled here. Every failure is rolled back, logged and
            // rethrown.
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while loading complete data exchange preset list.");
            throw;
        }
    }
    #endregion

    #region LoadAsync
    /// <summary>
    /// Asynchronously loads the complete list of all <see cref="DataExchangeConfigurationPreset"/> from database.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token instance to cancel the operation.</param>
    /// <returns>The complete list of all <see cref="DataExchangeConfigurationPreset"/> or an empty enumeration.</returns>
    public async Task<IEnumerable<DataExchangeConfigurationPreset>?> LoadAsync(CancellationToken cancellationToken)
    {
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();
            // Unlike the synchronous Load, a null result is passed through, which is why the
            // return type is nullable.
            IEnumerable<DataExchangeConfigurationPreset>? retVal = await _loadDataExchangeConfigurationPresetDataAccessService.LoadDataExchangeConfigurationPresetsAsync(cancellationToken);
            databaseStoreService.Commit();

            return retVal;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, "Failure while loading complete data exchange preset list async.");
            throw;
        }
    }
    #endregion
    #endregion
    #endregion

}
#endregion
