using QuareVel.DataExchangeManagement.Model;
using QuareVel.Serialization.Json.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataExchangeManagement.Services;
#region ***LoadDataExchangeConfigurationService*****************************************************************
/// <summary>
/// A service implementation to load a <see cref="DataExchangeConfigurationPreset"/>, specified by its identifier.
/// </summary>
internal class LoadDataExchangeConfigurationService
    : ILoadDataExchangeConfigurationService
{
    #region fields
    private readonly global::QuareVel.Logger.Contracts.Services.ILogger _logger;
    private readonly global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly global::QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ILoadDataExchangeConfigurationPresetListDataAccessService _presetDataAccessLoadService;
    private readonly IProvideJsonDeserializationService<string> _configurationDataDeserializationService;
    #endregion

    #region constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="LoadDataExchangeConfigurationService"/> class.
    /// </summary>
    /// <param name="logFactoryService">An instance of the log factory service of type <see cref="QuareVel.Logger.Contracts.Services.ILogFactoryService"/> to allow logging.</param>
    /// <param name="dataStoreFactoryService">An instance of the data store factory service of type <see cref="QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService"/> to get access to the underlying data store.</param>
    /// <param name="presetDataAccessLoadService">An instance of the data access service of type <see cref="QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ILoadDataExchangeConfigurationPresetListDataAccessService"/> for loading the <see cref="QuareVel.DataExchangeManagement.Model.DataExchangeConfigurationPreset"/> from the underlying data store.</param>
    /// <param name="configurationDataDeserializationService">An instance of the data deserialization service to deserialize the configuration data into a strongly typed object.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="logFactoryService"/>, <paramref name="dataStoreFactoryService"/>, <paramref name="presetDataAccessLoadService"/> or <paramref name="configurationDataDeserializationService"/> is <c>null</c>.</exception>
    public LoadDataExchangeConfigurationService(
        global::QuareVel.Logger.Contracts.Services.ILogFactoryService logFactoryService,
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreFactoryService dataStoreFactoryService,
        global::QuareVel.DataAccessLayer.Contracts.DataExchangeManagement.Services.ILoadDataExchangeConfigurationPresetListDataAccessService presetDataAccessLoadService,
        IProvideJsonDeserializationService<string> configurationDataDeserializationService)
    {
        // Checked explicitly because the logger is created last, after the other dependencies have
        // been assigned.
        if (logFactoryService is null)
            throw new System.ArgumentNullException(nameof(logFactoryService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new System.ArgumentNullException(nameof(dataStoreFactoryService));
        _presetDataAccessLoadService = presetDataAccessLoadService ?? throw new System.ArgumentNullException(nameof(presetDataAccessLoadService));
        _configurationDataDeserializationService = configurationDataDeserializationService ?? throw new System.ArgumentNullException(nameof(configurationDataDeserializationService));

        _logger = logFactoryService.Create(global::QuareVel.Constants.LoggerName);
    }
    #endregion

    #region methods
    #region public
    #region Load
    /// <summary>
    /// Loads the <see cref="DataExchangeConfigurationPreset"/> by its identifier <paramref name="presetId" />.
    /// </summary>
    /// <typeparam name="T">The dedicated type of DTO the configuration blob should be deserialized to.</typeparam>
    /// <param name="presetId">The unique preset identifier to load the configuration preset instance for.</param>
    /// <returns>The loaded <see cref="DataExchangeConfigurationPreset"/> or default, if this identifier was unknown.</returns>
    public (DataExchangeConfigurationPreset?, T?) Load<T>(Guid presetId) where T : class
    {
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();
            T? configurationDetails = default;

            // An unknown id gives a null preset, and the result is then (null, null).
            DataExchangeConfigurationPreset? preset = _presetDataAccessLoadService.LoadDataExchangeConfigurationPresetById(presetId);
            // The commit happens before deserializing, so a deserialization error reaches the
            // catch after the commit and Rollback runs on a transaction that is already committed.
            databaseStoreService.Commit();

            // A preset with a null, empty or whitespace-only blob comes back with null details and
            // no deserialization attempt.
            if (!string.IsNullOrWhiteSpace(preset?.ConfigurationBlob))
            {
                configurationDetails = _configurationDataDeserializationService.Deserialize<T>(preset.ConfigurationBlob);
            }

            return new(preset, configurationDetails);
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while loading data exchange preset by Id \"{presetId}\".");
            throw;
        }
    }

    #region LoadAsync
    /// <summary>
    /// Asynchronously loads the <see cref="DataExchangeConfigurationPreset"/> by its identifier <paramref name="presetId" />.
    /// </summary>
    /// <typeparam name="T">The dedicated type of DTO the configuration blob should be deserialized to.</typeparam>
    /// <param name="presetId">The unique preset identifier to load the configuration preset instance for.</param>
    /// <param name="cancellationToken">The cancellation token instance to cancel the operation.</param>
    /// <returns>The loaded <see cref="DataExchangeConfigurationPreset"/> or default, if this identifier was unknown.</returns>
    public async Task<(DataExchangeConfigurationPreset?, T?)> LoadAsync<T>(Guid presetId, CancellationToken cancellationToken) where T : class
    {
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();
            T? configurationDetails = default;

            // Same flow as Load: read and commit first, then deserialize outside the data store
            // work.
            DataExchangeConfigurationPreset? preset =  await _presetDataAccessLoadService.LoadDataExchangeConfigurationPresetByIdAsync(presetId, cancellationToken);
            databaseStoreService.Commit();

            if (!string.IsNullOrWhiteSpace(preset?.ConfigurationBlob))
            {
                configurationDetails = _configurationDataDeserializationService.Deserialize<T>(preset.ConfigurationBlob);
            }

            return new(preset, configurationDetails);
        }
        catch (Exception exception)
        {
            // The log text is identical to the synchronous Load, so the two paths cannot be told
            // apart in the log.
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while loading data exchange preset by Id \"{presetId}\".");
            throw;
        }
    }
    #endregion
    #endregion

    #region LoadByType
    /// <summary>
    /// Loads the <see cref="DataExchangeConfigurationPreset"/> list for the type specified by its data exchange type signtaure <paramref name="dataExchangeTypeSignature" />.
    /// </summary>
    /// <typeparam name="T">The dedicated type of DTO the configuration blob should be deserialized to.</typeparam>
    ///<param name="dataExchangeTypeSignature">The unique data exchange type signature to filter the existing configuration presets.</param>
    /// <returns>The loaded list of <see cref="DataExchangeConfigurationPreset"/> or an empty enumeration.</returns>
    public IEnumerable<(DataExchangeConfigurationPreset, T?)> LoadByType<T>(Guid dataExchangeTypeSignature) where T : class
    {
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();

            IEnumerable<DataExchangeConfigurationPreset> allPresets = _presetDataAccessLoadService.LoadDataExchangeConfigurationPresets();
            // The filter runs before the commit, and ToList forces it to run there. A null list
            // from the data access service gives a null filtered list, which the check below
            // handles.
            List<DataExchangeConfigurationPreset>? filteredPresets = allPresets?.Where(p => p.DataExchangeSystemTypeId == dataExchangeTypeSignature).ToList();
            databaseStoreService.Commit();

            List<(DataExchangeConfigurationPreset dataExchangeConfigurationPreset, T? configurationDetails)> result = [];

            // An empty or missing list gives an empty result, never null.
            if (filteredPresets is null || filteredPresets.Count == 0)
            {
                return result;
            }

            foreach (DataExchangeConfigurationPreset preset in filteredPresets)
            {
                T? detail = default;

                // Each preset's blob is deserialized on its own. A preset without a blob keeps
                // null details but is still included in the result.
                if (!string.IsNullOrWhiteSpace(preset?.ConfigurationBlob))
                {
                    // One blob that fails to deserialize aborts the whole call through the catch,
                    // and no partial list is returned.
                    detail = _configurationDataDeserializationService.Deserialize<T>(preset.ConfigurationBlob);
                }

                // Presets are added in the order the data access service returned them.
                result.Add(new(preset!, detail));
            }

            return result;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while loading data exchange preset by data exchange signagure \"{dataExchangeTypeSignature}\".");
            throw;
        }
    }

    #region LoadByTypeAsync
    /// <summary>
    /// Loads the <see cref="DataExchangeConfigurationPreset"/> list for the type specified by its data exchange type signtaure <paramref name="dataExchangeTypeSignature" />.
    /// </summary>
    /// <typeparam name="T">The dedicated type of DTO the configuration blob should be deserialized to.</typeparam>
    /// <param name="dataExchangeTypeSignature">The unique data exchange type signature to filter the existing configuration presets.</param>
    /// <param name="cancellationToken">The cancellation token instance to cancel the operation.</param>
    /// <returns>The loaded list of <see cref="DataExchangeConfigurationPreset"/> or an empty enumeration.</returns>
    public async Task<IEnumerable<(DataExchangeConfigurationPreset, T?)>> LoadByTypeAsync<T>(Guid dataExchangeTypeSignature, CancellationToken cancellationToken) where T : class
    {
        global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService databaseStoreService = _dataStoreFactoryService.Get<global::QuareVel.DataStore.Contracts.Services.IProvideDataStoreService>(global::QuareVel.DependencyRegistrationServices.DataStoreConfigurations);

        try
        {
            databaseStoreService.StartTransaction();
            // Unlike LoadByType, a null list from the data access service throws here. A null
            // element is skipped by the filter's null-conditional operator.
            List<DataExchangeConfigurationPreset> filteredPresets =  (await _presetDataAccessLoadService.LoadDataExchangeConfigurationPresetsAsync(cancellationToken)).Where(p => p?.DataExchangeSystemTypeId == dataExchangeTypeSignature).ToList();
            databaseStoreService.Commit();

            List<(DataExchangeConfigurationPreset dataExchangeConfigurationPreset, T? configurationDetails)> result = [];

            // An empty list short-circuits to an empty result, never null.
            if (filteredPresets.Count == 0)
            {
                return result;
            }

            foreach (DataExchangeConfigurationPreset preset in filteredPresets)
            {
                T? detail = default;

                // As in LoadByType, a preset whose blob is blank is still returned, with null
                // details.
                if (!string.IsNullOrWhiteSpace(preset?.ConfigurationBlob))
                {
                    detail = _configurationDataDeserializationService.Deserialize<T>(preset.ConfigurationBlob);
                }

                result.Add(new(preset!, detail));
            }

            return result;
        }
        catch (Exception exception)
        {
            databaseStoreService.Rollback();
            _logger.Error(exception, $"Failure while loading data exchange preset by data exchange signagure \"{dataExchangeTypeSignature}\" async.");
            throw;
        }
    }
    #endregion
    #endregion
    #endregion
    #endregion
}
#endregion
