using QuareVel.DataExchangeManagement.Model;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchangeManagement.Services;
#region ***SaveDataExchangeConfigurationPresetService***********************************************************
/// <summary>
/// A service implementation to save <see cref="DataExchangeConfigurationPreset"/>s.
/// </summary>
/// <remarks>
/// Initializes a new instance of the <see cref="SaveDataExchangeConfigurationPresetService"/> class.
/// </remarks>
///  <param name="logFactoryService">An instance of the log factory service of type <see cref="QuareVel.Logger.Contracts.Services.ILogFactoryService"/> to allow logging.</param>
///  <param name="dataStoreFactoryService">An instance of the data store factory service of type <see cref="QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService"/> to get access to the underlying data store.</param>
///  <param name="saveDataExchangeConfigurationPresetDataAccessService">An instance of the data access service of type <see cref="QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ISaveDataExchangeConfigurationPresetDataAccessService"/> for saving the preset to the underlying data store.</param>
///  <exception cref="System.ArgumentNullException"><paramref name="logFactoryService"/>, <paramref name="dataStoreFactoryService"/> or <paramref name="saveDataExchangeConfigurationPresetDataAccessService"/> is <c>null</c>.</exception>
internal class SaveDataExchangeConfigurationPresetService(
    QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
    QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService,
    QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ISaveDataExchangeConfigurationPresetDataAccessService saveDataExchangeConfigurationPresetDataAccessService)
    : ISaveDataExchangeConfigurationPresetService
{
    #region fields
    /// <summary>
    /// The logger is created inside the field initializer. The null check on the factory comes
    /// first, so a null factory throws instead of failing on Create.
    /// </summary>
    private readonly QuareVel.Logger.Contracts.Services.ILogger _logger = logFactoryService?.Create(QuareVel.Constants.LoggerName) ?? throw new System.ArgumentNullException(nameof(logFactoryService));
    private readonly QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
    private readonly QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ISaveDataExchangeConfigurationPresetDataAccessService _saveDataExchangeConfigurationPresetDataAccessService = saveDataExchangeConfigurationPresetDataAccessService ?? throw new System.ArgumentNullException(nameof(saveDataExchangeConfigurationPresetDataAccessService));
    #endregion

    #region methods
    #region public
    #region SaveDataExchangeConfigurationPreset
    /// <summary>
    /// Saves the <see cref="DataExchangeConfigurationPreset"/> to the database and return the save result.
    /// </summary>
    /// <param name="dataExchangeConfigurationPreset">The <see cref="DataExchangeConfigurationPreset"/> to save to the database.</param>
    /// <param name="customCorrelationId">(optional) A custom correlation id, which may be used from related message ids, after the save operation finished. (Used for a undo operation.)</param>
    /// <param name="unChanged">(optional) Flagging the configruation preset to not have changed values comparing to last time. Default: value is false.</param>
    /// <returns>
    /// The <see cref="DataExchangeConfigurationPreset"/> after the save operation, the save result as boolean and a unique message identifier from the view model messages to show to the user.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="dataExchangeConfigurationPreset"/> is <c>null</c>.</exception>
    public SaveConfigurationPresetResult SaveDataExchangeConfigurationPreset(DataExchangeConfigurationPreset dataExchangeConfigurationPreset, System.Guid? customCorrelationId = null, bool unChanged = false)
    {
        // Validated before a data store is fetched, so a null argument never opens a transaction.
        if (dataExchangeConfigurationPreset is null)
            throw new System.ArgumentNullException(nameof(dataExchangeConfigurationPreset));

        // Every call asks the factory for the store keyed by DataStoreConfigurations. All of these
        // services use that key, so they all work against the same store.
        QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // Starting the transaction inside the try means a failure to start still reaches
            // Rollback.
            databaseStoreService.StartTransaction();
            DataExchangeConfigurationPreset? savedPreset = _saveDataExchangeConfigurationPresetDataAccessService.SaveDataExchangeConfigurationPreset(dataExchangeConfigurationPreset, unChanged);
            databaseStoreService.Commit();

            // The success result still carries GeneralDatabaseFailure as its message id, so
            // callers have to read the boolean flag and not the message id. The null-forgiving
            // operator hides a null return from the data access layer.
            return new(savedPreset!, true, DataExchangeManagementMessageIds.GeneralDatabaseFailure, customCorrelationId);
        }
        catch (QuareVel.DataStore.Contracts.Model.DataStoreException)
        {
            // Data store failures are rolled back and turned into a failed result without logging.
            // In that result the preset is null even though its type says otherwise.
            databaseStoreService.Rollback();
            return new(null!, false, DataExchangeManagementMessageIds.GeneralDatabaseFailure, customCorrelationId);
        }
        catch (System.Exception exception)
        {
            // Any other exception is rolled back, logged with the preset's name and id, and then
            // rethrown unchanged.
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while saving data exchange configuration \"{dataExchangeConfigurationPreset.Name}\" (\"{dataExchangeConfigurationPreset.Id}\").");
            throw;
        }
    }

    #region SaveDataExchangeConfigurationPresetAsync
    /// <summary>
    /// Asynchronously, saves the <see cref="DataExchangeConfigurationPreset"/> to the database and return the save result.
    /// </summary>
    /// <param name="dataExchangeConfigurationPreset">The <see cref="DataExchangeConfigurationPreset"/> to save to the database.</param>
    /// <param name="cancellationToken">The cancellation token instance to cancel the operation.</param>
    /// <param name="customCorrelationId">(optional) A custom correlation id, which may be used from related message ids, after the save operation finished. (Used for a undo operation.)</param>
    /// <param name="unChanged">(optional) Flagging the configruation preset to not have changed values comparing to last time. Default: value is false.</param>
    /// <returns>
    /// The <see cref="DataExchangeConfigurationPreset"/> after the save operation, the save result as boolean and a unique message identifier from the view model messages to show to the user.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="dataExchangeConfigurationPreset"/> is <c>null</c>.</exception>
    public async Task<SaveConfigurationPresetResult> SaveDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset dataExchangeConfigurationPreset, CancellationToken cancellationToken, System.Guid? customCorrelationId = null, bool unChanged = false)
    {
        if (dataExchangeConfigurationPreset is null)
            throw new System.ArgumentNullException(nameof(dataExchangeConfigurationPreset));

        // Same store key as in the synchronous save.
        QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();
            // The null-forgiving operator here changes nothing at runtime, because the field was
            // already null-checked in the initializer.
            DataExchangeConfigurationPreset? savedPreset = await _saveDataExchangeConfigurationPresetDataAccessService!.SaveDataExchangeConfigurationPresetAsync(dataExchangeConfigurationPreset, cancellationToken, unChanged);
            databaseStoreService.Commit();

            // As in the synchronous save, a successful result still carries GeneralDatabaseFailure
            // as its message id.
            return new(savedPreset!, true, DataExchangeManagementMessageIds.GeneralDatabaseFailure, customCorrelationId);
        }
        catch (QuareVel.DataStore.Contracts.Model.DataStoreException)
        {
            databaseStoreService.Rollback();
            // On a data store failure the caller gets a result with a null preset and the flag set
            // to false.
            return new(null!, false, DataExchangeManagementMessageIds.GeneralDatabaseFailure, customCorrelationId);
        }
        catch (System.Exception exception)
        {
            databaseStoreService.Rollback();
            // The log text ends in "async" so it can be told apart from the synchronous path.
            _logger.Error(exception, $"Failure while saving data exchange configuration \"{dataExchangeConfigurationPreset.Name}\" (\"{dataExchangeConfigurationPreset.Id}\") async.");
            throw;
        }
    }
    #endregion
    #endregion
    #endregion
    #endregion
}
#endregion
