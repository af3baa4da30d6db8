/*
 * Writes data exchange configuration presets to the configuration data store, with add and change
 * paths, each in a sync and an async form. Every call resolves the data store from the factory,
 * opens a transaction, runs one data access call, and commits. Expected data store failures are
 * rolled back and returned as (false, message id) for the message id service to turn into text.
 * Any other exception is rolled back, logged and rethrown. Success returns (true, null).
 */
namespace QuareVel.DataExchangeManagement.Services;

using System;
using System.Threading;
using System.Threading.Tasks;

using global::QuareVel.AuditTrail.Contracts.Model;
using global::QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services;
using global::QuareVel.DataExchangeManagement.Model;
using global::QuareVel.DataStore.Contracts.Model;
using global::QuareVel.DataStore.Contracts.Services;
using global::QuareVel.Logger.Contracts.Services;

internal class SaveDataExchangeConfigurationPresetService : ISaveDataExchangeConfigurationPresetService
{
    private readonly ILogger _logger;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IAddDataExchangeConfigurationPresetDataAccessService _addDataExchangeConfigurationPresetDataAccessService;
    private readonly IChangeDataExchangeConfigurationPresetDataAccessService _changeDataExchangeConfigurationPresetDataAccessService;

    /// <summary>
    /// The log factory is checked but not kept; it is used only to create the logger. The other
    /// three dependencies are stored for use on every call.
    /// </summary>
    public SaveDataExchangeConfigurationPresetService(ILogFactoryService logFactoryService, IProvideDataStoreFactoryService dataStoreFactoryService, IAddDataExchangeConfigurationPresetDataAccessService addDataExchangeConfigurationPresetDataAccessService, IChangeDataExchangeConfigurationPresetDataAccessService changeDataExchangeConfigurationPresetDataAccessService)
    {
        if (logFactoryService is null)
            throw new ArgumentNullException(nameof(logFactoryService));

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _addDataExchangeConfigurationPresetDataAccessService = addDataExchangeConfigurationPresetDataAccessService ?? throw new ArgumentNullException(nameof(addDataExchangeConfigurationPresetDataAccessService));
        _changeDataExchangeConfigurationPresetDataAccessService = changeDataExchangeConfigurationPresetDataAccessService ?? throw new ArgumentNullException(nameof(changeDataExchangeConfigurationPresetDataAccessService));
        // Uses the shared LoggerName, the same as the other data exchange services.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public (bool, Guid?) AddDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset)
    {
        if (preset is null)
            throw new ArgumentNullException(nameof(preset));

        // The store is fetched per call with the DataStoreConfigurations key, and the transaction
        // opened on it brackets the single data access call below.
        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            preset.ConfigurationBlob = preset.ConfigurationBlob;

            // The transaction must start before the data access call so that the Rollback in each
            // catch block has work to undo.
            dataStoreService.StartTransaction(null);

            _addDataExchangeConfigurationPresetDataAccessService.AddDataExchangeConfigurationPreset(preset);

            dataStoreService.Commit();

            // default for Guid? is null, so a successful add carries no message id.
            return (true, default);
        }
        catch (DataStoreException)
        {
            dataStoreService.Rollback();
            // Data store failures are not logged here; the caller gets GeneralDatabaseFailure,
            // which the message id service renders as its two-line database failure text.
            return (false, DataExchangeManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception e)
        {
            // Rollback runs before logging and rethrowing, so the transaction is not left open.
            // The bare throw keeps the original stack trace.
            dataStoreService.Rollback();
            _logger.Error(e, "Failure while adding data exchange preset.");
            throw;
        }
    }

    /// <summary>
    /// Same flow as the sync add. The cancellation token reaches only the data access call, while
    /// StartTransaction, Commit and Rollback stay synchronous.
    /// </summary>
    public async Task<(bool, Guid?)> AddDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken)
    {
        if (preset is null)
            throw new ArgumentNullException(nameof(preset));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            preset.ConfigurationBlob = preset.ConfigurationBlob;

            databaseStoreService.StartTransaction(null);
            await _addDataExchangeConfigurationPresetDataAccessService.AddDataExchangeConfigurationPresetAsync(preset, cancellationToken);
            databaseStoreService.Commit();

            return (true, default);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (false, DataExchangeManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();
            _logger.Error(e, "Failure while adding data exchange preset async.");
            throw;
        }
    }

    /// <summary>
    /// Mirrors add, but goes through the change data access service and has an extra catch for
    /// concurrency failures.
    /// </summary>
    public (bool, Guid?) UpdateDataExchangeConfigurationPreset(DataExchangeConfigurationPreset preset)
    {
        if (preset is null)
            throw new ArgumentNullException(nameof(preset));

        var dataStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            preset.ConfigurationBlob = preset.ConfigurationBlob;

            dataStoreService.StartTransaction(null);
            _changeDataExchangeConfigurationPresetDataAccessService.ChangeDataExchangeConfigurationPreset(preset);
            dataStoreService.Commit();

            return (true, default);
        }
        catch (DataStoreException)
        {
            dataStoreService.Rollback();
            return (false, DataExchangeManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException)
        {
            dataStoreService.Rollback();
            // A concurrency failure is rolled back and reported with ConcurrencyFailure, which the
            // message id service maps to its own concurrency text.
            return (false, DataExchangeManagementMessageIds.ConcurrencyFailure);
        }
        catch (Exception e)
        {
            dataStoreService.Rollback();
            _logger.Error(e, "Failure while updating data exchange preset.");
            throw;
        }
    }

    /// <summary>
    /// Async form of the update, with the same catch order and message ids as the sync version.
    /// </summary>
    public async Task<(bool, Guid?)> UpdateDataExchangeConfigurationPresetAsync(DataExchangeConfigurationPreset preset, CancellationToken cancellationToken)
    {
        if (preset is null)
            throw new ArgumentNullException(nameof(preset));

        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            preset.ConfigurationBlob = preset.ConfigurationBlob;

            databaseStoreService.StartTransaction(null);
            await _changeDataExchangeConfigurationPresetDataAccessService.ChangeDataExchangeConfigurationPresetAsync(preset, cancellationToken);
            databaseStoreService.Commit();

            return (true, default);
        }
        catch (DataStoreException)
        {
            databaseStoreService.Rollback();
            return (false, DataExchangeManagementMessageIds.GeneralDatabaseFailure);
        }
        catch (DataStoreConcurrencyException)
        {
            databaseStoreService.Rollback();
            return (false, DataExchangeManagementMessageIds.ConcurrencyFailure);
        }
        catch (Exception e)
        {
            databaseStoreService.Rollback();
            _logger.Error(e, "Failure while updating data exchange preset async.");
            throw;
        }
    }
}
