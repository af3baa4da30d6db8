namespace QuareVel.InstrumentManagement.Services;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.DataAccessLayer.Contracts.InstrumentManagement.Services.InstrumentMeasurementPreset;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;

/// <summary>
/// Implements the <see cref="ILoadInstrumentMeasurementPresetListService" /> interface.
/// </summary>
/// <seealso cref="ILoadInstrumentMeasurementPresetListService" />
#pragma warning disable CA1812 // Avoid uninstantiated internal classes
internal class LoadAllInstrumentMeasurementPresetService : ILoadInstrumentMeasurementPresetListService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    #region Fields

    /// <summary>The logger.</summary>
    private readonly ILogger _logger;

    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;

    private readonly ILoadInstrumentMeasurementPresetListDataAccessService _loadInstrumentMeasurementPresetDataAccessService;

    #endregion Fields

    #region Constructors

    /// <summary>Initializes a new instance of the <see cref="LoadAllInstrumentMeasurementPresetService" /> class.</summary>
    /// <param name="logFactoryService">The logger.</param>
    /// <param name="dataStoreFactoryService">The data store factory service.</param>
    /// <param name="loadInstrumentMeasurementPresetDataAccessService">The load instrument measurement preset data access service.</param>
    public LoadAllInstrumentMeasurementPresetService(ILogFactoryService logFactoryService,
                                                     IProvideDataStoreFactoryService dataStoreFactoryService,
                                                     ILoadInstrumentMeasurementPresetListDataAccessService loadInstrumentMeasurementPresetDataAccessService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _loadInstrumentMeasurementPresetDataAccessService = loadInstrumentMeasurementPresetDataAccessService ?? throw new ArgumentNullException(nameof(loadInstrumentMeasurementPresetDataAccessService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region ILoadInstrumentMeasurementPresetListService Members

    /// <summary>Loads the complete list of InstrumentMeasurementPreset entities.</summary>
    /// <returns>The complete list of InstrumentMeasurementPreset entities.</returns>
    public IEnumerable<InstrumentMeasurementPreset> Load()
    {
        // Preset data is read from the configurations store only; no transaction is opened on the
        // patient store.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            // Each load opens the store, commits after reading and rolls back on failure, so a
            // read leaves no open unit of work behind.
            databaseStoreService.Start();

            // A null result from the data access layer becomes an empty collection, so callers
            // never have to handle null, and an empty list means no presets exist, not a failure.
            var unsafeCopy = _loadInstrumentMeasurementPresetDataAccessService.LoadInstrumentMeasurementPresets() ?? [];

            databaseStoreService.Commit();

            // The collection is returned as received from the data access layer; if it is
            // evaluated lazily, enumeration happens after the commit.
            return unsafeCopy;
        }
        catch (Exception exception)
        {
            // Rollback comes before logging so the store is released even if logging throws; the
            // exception is always rethrown, so failures never appear as an empty list.
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while loading complete InstrumentMeasurementPreset list.");
            throw;
        }
    }

    /// <summary>Loads the complete list of InstrumentMeasurementPreset entities.</summary>
    /// <param name="cancellationToken">A cancellation token if the operation should be cancelled.</param>
    /// <returns>The complete list of InstrumentMeasurementPreset entities.</returns>
    public async Task<IEnumerable<InstrumentMeasurementPreset>> LoadAsync(CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            // The token is passed by name because this overload also takes an optional preset
            // type; passing it by position would bind it to the wrong parameter.
            var unsafeCopy = await _loadInstrumentMeasurementPresetDataAccessService.LoadInstrumentMeasurementPresetsAsync(cancellationToken: cancellationToken) ?? [];

            databaseStoreService.Commit();

            return unsafeCopy;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while loading complete InstrumentMeasurementPreset list async.");
            throw;
        }
    }

    /// <summary>Loads a specified list of InstrumentMeasurementPreset entities by the preset identifier.</summary>
    /// <param name="presetTypeId">Identifier of the preset type.</param>
    /// <returns>The specified list of InstrumentMeasurementPreset entities.</returns>
    public IEnumerable<InstrumentMeasurementPreset> LoadByPresetTypeId(Guid presetTypeId)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            // Only presets of the given type are returned; an unknown type ID gives an empty
            // collection, not an exception.
            var unsafeCopy = _loadInstrumentMeasurementPresetDataAccessService.LoadInstrumentMeasurementPresets(presetTypeId) ?? [];

            databaseStoreService.Commit();

            return unsafeCopy;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while loading InstrumentMeasurementPreset by preset id list.");
            throw;
        }
    }

    /// <summary>Loads a specified list of InstrumentMeasurementPreset entities by the preset identifier async.</summary>
    /// <param name="presetTypeId">Identifier of the preset type.</param>
    /// <param name="cancellationToken">A cancellation token if the operation should be cancelled.</param>
    /// <returns>The specified list of InstrumentMeasurementPreset entities.</returns>
    public async Task<IEnumerable<InstrumentMeasurementPreset>> LoadByPresetTypeIdAsync(Guid presetTypeId, CancellationToken cancellationToken)
    {
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.Start();

            // A cancelled load goes through the catch block, so the store is rolled back and the
            // cancellation is logged as a failure before being rethrown.
            var unsafeCopy = await _loadInstrumentMeasurementPresetDataAccessService.LoadInstrumentMeasurementPresetsAsync(presetTypeId, cancellationToken) ?? [];

            databaseStoreService.Commit();

            return unsafeCopy;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();

            _logger.Error(exception, "Failure while loading InstrumentMeasurementPreset by preset id list async.");
            throw;
        }
    }

    #endregion
}
