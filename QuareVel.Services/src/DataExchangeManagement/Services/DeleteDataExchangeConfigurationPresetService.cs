using QuareVel.DataExchangeManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchangeManagement.Services;
#region ***DeleteDataExchangeConfigurationPresetService*********************************************************
/// <summary>
/// A service implementation to delete <see cref="DataExchangeConfigurationPreset"/>s.
/// </summary>
internal class DeleteDataExchangeConfigurationPresetService
    : IDeleteDataExchangeConfigurationPresetService
{
    #region fields
    private readonly global::QuareVel.Logger.Contracts.Services.ILogger _logger;
    private readonly global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly global::QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.IDeleteDataExchangeConfigurationPresetDataAccessService _deleteDataExchangeConfigurationPresetDataAccessService;
    #endregion

    #region constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteDataExchangeConfigurationPresetService"/> class.
    /// </summary>
    /// <param name="logFactoryService">An instance of the log factory service of type <see cref="QuareVel.Logger.Contracts.Services.ILogFactoryService"/> to allow logging.</param>
    /// <param name="dataStoreFactoryService">An instance of the data store factory service of type <see cref="QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService"/> to get access to the underlying data store.</param>
    /// <param name="deleteDataExchangeConfigurationPresetDataAccessService">An instance of the data access service of type <see cref="QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.IDeleteDataExchangeConfigurationPresetDataAccessService"/> for deleting a preset from the underlying data store.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="logFactoryService"/>, <paramref name="dataStoreFactoryService"/> or <paramref name="deleteDataExchangeConfigurationPresetDataAccessService"/> is <c>null</c>.</exception>
    public DeleteDataExchangeConfigurationPresetService(global::QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService, global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService, global::QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.IDeleteDataExchangeConfigurationPresetDataAccessService deleteDataExchangeConfigurationPresetDataAccessService)
    {
        // Checked explicitly because the logger is created only after the other two dependencies
        // have been assigned.
        if (logFactoryService is null)
            throw new System.ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        _deleteDataExchangeConfigurationPresetDataAccessService = deleteDataExchangeConfigurationPresetDataAccessService ?? throw new System.ArgumentNullException(nameof(deleteDataExchangeConfigurationPresetDataAccessService));

        _logger = logFactoryService.Create(global::QuareVel.Constants.LoggerName);
    }
    #endregion

    #region methods
    #region public
    #region DeleteDataExchangeConfigurationPreset
    /// <summary>
    /// Deletes the <see cref="DataExchangeConfigurationPreset"/> in the database by the specified preset identifier <paramref name="presetId"/>.
    /// </summary>
    /// <param name="presetId">The preset identifier to delete in database.</param>
    /// <returns>
    /// A boolean value indicating if the operation was successfully or not.
    /// </returns>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="presetId"/> is equal to <see cref="System.Guid.Empty"/>.</exception>
    public (bool, Guid?) DeleteDataExchangeConfigurationPreset(Guid presetId)
    {
        // An empty id is rejected as out of range before any transaction starts.
        if (presetId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(presetId));
        }

        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();
            // Whether a preset with an unknown id counts as a failure is left to the data access
            // service. This method reports success whenever no exception is thrown.
            _deleteDataExchangeConfigurationPresetDataAccessService.DeleteDataExchangeConfigurationPreset(presetId);
            databaseStoreService.Commit();

            // On success the message id is null, which differs from the save service's success
            // result.
            return new(true, null);
        }
        catch (global::QuareVel.DataStore.Contracts.Model.DataStoreException)
        {
            // Data store failures come back as (false, GeneralDatabaseFailure) and are not logged.
            databaseStoreService.Rollback();
            return new(false, DataExchangeManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            // Other exceptions are logged with the id and rethrown after the rollback.
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while deleting data exchange configuration with ID: {presetId}.");
            throw;
        }
    }

    #region DeleteDataExchangeConfigurationPresetAsync
    /// <summary>
    /// Asynchronously, deletes the <see cref="DataExchangeConfigurationPreset"/> in the database by the specified preset identifier <paramref name="presetId"/>.
    /// </summary>
    /// <param name="presetId">The preset identifier to delete in database.</param>
    /// <param name="cancellationToken">The cancellation token instance to cancel the operation.</param>
    /// <returns>
    /// A boolean value indicating if the operation was successfully or not.
    /// </returns>
    /// <exception cref="System.ArgumentOutOfRangeException"><paramref name="presetId"/> is equal to <see cref="System.Guid.Empty"/>.</exception>
    public async Task<(bool, Guid?)> DeleteDataExchangeConfigurationPresetAsync(Guid presetId, CancellationToken cancellationToken)
    {
        if (presetId == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException(nameof(presetId));
        }

        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();
            // A cancellation surfaces as an exception, which the general catch rolls back, logs
            // and rethrows.
            await _deleteDataExchangeConfigurationPresetDataAccessService.DeleteDataExchangeConfigurationPresetAsync(presetId, cancellationToken);
            databaseStoreService.Commit();

            // Here default is null, which matches the synchronous version.
            return new(true, default);
        }
        catch (global::QuareVel.DataStore.Contracts.Model.DataStoreException)
        {
            databaseStoreService.Rollback();
            return new(false, DataExchangeManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while deleting data exchange configuration with ID: {presetId} async.");
            throw;
        }
    }
    #endregion
    #endregion
    #endregion
    #endregion
}
#endregion
