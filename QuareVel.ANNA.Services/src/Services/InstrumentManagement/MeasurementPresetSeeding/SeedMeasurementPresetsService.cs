/*
 * Seeds the measurement presets for the supported device types as one data-store transaction: on
 * success the transaction is committed, and on any exception it is rolled back. SeedAsync finds
 * the provider of supported device types and passes it to the QScreen handler. The QScreen handler
 * supplies the setting types and equality predicates, and HandlePresetTypeAsync calls RunSeedAsync
 * for each preset kind that is supported. RunSeedAsync first deactivates every stored preset of
 * that kind. It then adds each seed preset that has no stored match, or reactivates the first
 * stored match when the seed is active.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Services.MeasurementPresetSeeding;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Abr;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Aeps;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Assr;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ANNA.Services.Services.InstrumentManagement.MeasurementPresetSeeding;

/// <summary>
/// Keeps no state between calls apart from the injected services, so all the work of a seeding run
/// happens inside a single SeedAsync call.
/// </summary>
internal class SeedMeasurementPresetsService : ISeedDataService
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly IProvideDataStoreFactoryService _dataStoreFactoryService;
    private readonly IApplicationSystemInformationService _applicationSystemInformationService;
    private readonly ILoadInstrumentMeasurementPresetListService _loadInstrumentMeasurementPresetListService;
    private readonly ISaveInstrumentMeasurementPresetService _saveInstrumentMeasurementPresetService;
    /// <summary>
    /// Supplies the system language that sets the culture for requesting the seed presets, so seed
    /// names and descriptions depend on this configuration.
    /// </summary>
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
    /// <summary>
    /// Turns a seed setting into the string stored in ConfigurationBlob; the deserializer below
    /// reverses this for stored presets, so both must agree on the format.
    /// </summary>
    private readonly IEntitySerializationProviderService<string> _serializationProviderService;
    private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;

    public SeedMeasurementPresetsService(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IProvideDataStoreFactoryService dataStoreFactoryService,
        IApplicationSystemInformationService applicationSystemInformationService,
        ILoadInstrumentMeasurementPresetListService loadInstrumentMeasurementPresetListService,
        ISaveInstrumentMeasurementPresetService saveInstrumentMeasurementPresetService,
        ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
        IEntitySerializationProviderService<string> serializationProviderService,
        IEntityDeserializationProviderService<string> deserializationProviderService)
    {
        // The log factory is checked but not stored; it is only used at the end of the constructor
        // to create the logger.
        ArgumentNullException.ThrowIfNull(logFactoryService);

        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _dataStoreFactoryService = dataStoreFactoryService ?? throw new ArgumentNullException(nameof(dataStoreFactoryService));
        _applicationSystemInformationService = applicationSystemInformationService ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
        _loadInstrumentMeasurementPresetListService = loadInstrumentMeasurementPresetListService ?? throw new ArgumentNullException(nameof(loadInstrumentMeasurementPresetListService));
        _saveInstrumentMeasurementPresetService = saveInstrumentMeasurementPresetService ?? throw new ArgumentNullException(nameof(saveInstrumentMeasurementPresetService));
        _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
        _serializationProviderService = serializationProviderService ?? throw new ArgumentNullException(nameof(serializationProviderService));
        _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
        _logger = logFactoryService.Create(ANNA.Services.Model.Constants.LoggerName);
    }

    public async Task SeedAsync(Guid seedProviderServiceId, CancellationToken cancellationToken)
    {
        // Fetched before the try block so the finally block can commit or roll back on it; if this
        // call throws, no transaction has been started and nothing is rolled back.
        var databaseStoreService = _dataStoreFactoryService.Get<IProvideDataStoreService>(Signatures.DataStoreConfigurations);
        // Starts as true and is set to false only by the catch blocks, so the finally block
        // commits unless an exception passed through.
        var isSeedingSuccessfully = true;

        try
        {
            // Every deactivation, update and add done by RunSeedAsync in this call runs inside
            // this transaction.
            databaseStoreService.StartTransaction();

            // Use the main application system, because the preset seeding is the same for one or more substituted application systems (e.g. multiple device types in one).
            var applicationSystemInformation = _applicationSystemInformationService.Get();
            var mainApplicationSystem = applicationSystemInformation.ApplicationSystem;

            // Prefers a registration keyed by the main application system and falls back to the
            // one keyed by ApplicationSystem.None. If neither exists the result is null and
            // nothing is seeded.
            var supportedMeasurementPresetDeviceTypesService = _typeResolverService.IsResolvable<IProvideSupportedMeasurementPresetDeviceTypesService>(mainApplicationSystem)
            ? _typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(mainApplicationSystem)
            : _typeResolverService.IsResolvable<IProvideSupportedMeasurementPresetDeviceTypesService>(ApplicationSystem.None)
                ? _typeResolverService.Resolve<IProvideSupportedMeasurementPresetDeviceTypesService>(ApplicationSystem.None)
                : default;

            if (supportedMeasurementPresetDeviceTypesService is null)
            {
                // The return still passes through the finally block with the flag true, so the
                // transaction is committed even though nothing was written.
                return;
            }

            // Materialized once so the device-type check below works on a fixed list.
            var supportedDeviceTypes = supportedMeasurementPresetDeviceTypesService.GetSupportedDeviceTypes().ToList();

            // QScreen.
            await HandleQScreenDeviceTypeAsync(seedProviderServiceId, supportedDeviceTypes, supportedMeasurementPresetDeviceTypesService, cancellationToken);
        }
        catch (DataStoreException dataStoreException)
        {
            // The more specific DataStoreException is caught first so it gets its own log message;
            // the bare throw rethrows it with its original stack trace.
            _logger.Error(dataStoreException, "Data store failure while seeding measurement presets.");
            isSeedingSuccessfully = false;
            throw;
        }
        catch (Exception ex)
        {
            // Any other exception, including an OperationCanceledException from the cancellation
            // token, is logged as a failure, rethrown and leads to a rollback.
            _logger.Error(ex, "Failure while seeding measurement presets.");
            isSeedingSuccessfully = false;
            throw;
        }
        finally
        {
            if (!isSeedingSuccessfully)
            {
                // Rolling back undoes the deactivations as well, so a failed run leaves the stored
                // presets as they were before it started.
                databaseStoreService.Rollback();
            }
            else
            {
                // Also reached when no provider is registered or no device type is supported,
                // committing an empty transaction.
                databaseStoreService.Commit();
            }
        }
    }

    /// <summary>
    /// Does nothing unless QScreen is among the supported device types; otherwise it binds the
    /// QScreen setting classes and their match rules to the generic preset handling.
    /// </summary>
    private async Task HandleQScreenDeviceTypeAsync(
        Guid presetSeedId,
        List<DeviceType> supportedDeviceTypes,
        IProvideSupportedMeasurementPresetDeviceTypesService supportedMeasurementPresetDeviceTypesService,
        CancellationToken cancellationToken)
    {
        if (!supportedDeviceTypes.Contains(DeviceType.QScreen))
        {
            return;
        }

        // Add measurement presets
        var supportedQScreenPresetTypes = supportedMeasurementPresetDeviceTypesService.GetSupportedPresetTypes(DeviceType.QScreen).ToList();

        // The predicates decide which setting fields make a stored preset equal to a seed preset;
        // fields not listed are ignored, so a seed that differs only in an unlisted field still
        // matches. The DPOAE predicate always returns true, so a DPOAE preset matches on name and
        // description alone.
        await HandlePresetTypeAsync<
            QScreenAbrPresetConfigurationSetting,
            QScreenAssrPresetConfigurationSetting,
            QScreenAepsPresetConfigurationSetting,
            QScreenDpoaePresetConfigurationSetting>(
               DeviceType.QScreen,
               presetSeedId,
               supportedQScreenPresetTypes,
               abrSettingMatchPredicate: (presetSetting1, presetSetting2) =>
                    presetSetting1.Level == presetSetting2.Level &&
                    presetSetting1.AutoStart == presetSetting2.AutoStart &&
                    presetSetting1.MainsFrequencyConfiguration == presetSetting2.MainsFrequencyConfiguration &&
                    presetSetting1.StimulusDuringPause == presetSetting2.StimulusDuringPause,
               assrSettingMatchPredicate: (presetSetting1, presetSetting2) =>
                    presetSetting1.Level == presetSetting2.Level &&
                    presetSetting1.AutoStart == presetSetting2.AutoStart &&
                    presetSetting1.MainsFrequencyConfiguration == presetSetting2.MainsFrequencyConfiguration &&
                    presetSetting1.StimulusDuringPause == presetSetting2.StimulusDuringPause &&
                    presetSetting1.PassCriterion == presetSetting2.PassCriterion &&
                    presetSetting1.MeasuringTime == presetSetting2.MeasuringTime,
               aepsSettingMatchPredicate: (presetSetting1, presetSetting2) =>
                  presetSetting1.AutoStart == presetSetting2.AutoStart &&
                  presetSetting1.MainsFrequencyConfiguration == presetSetting2.MainsFrequencyConfiguration &&
                  presetSetting1.StimulusDuringPause == presetSetting2.StimulusDuringPause &&
                  presetSetting1.AbrLevel == presetSetting2.AbrLevel &&
                  presetSetting1.AbrAgeGroup == presetSetting2.AbrAgeGroup &&
                  presetSetting1.AssrLevel == presetSetting2.AssrLevel &&
                  presetSetting1.AssrPassCriterion == presetSetting2.AssrPassCriterion &&
                  presetSetting1.AssrMeasuringTime == presetSetting2.AssrMeasuringTime,
               dpoaeSettingMatchPredicate: (presetSetting1, presetSetting2) => true,
               cancellationToken);
    }

    /// <summary>
    /// Runs the supported preset kinds one after another in a fixed order: ABR, ASSR, AEPS, then
    /// DPOAE. Ids in the list other than these four are ignored, and a kind missing from the list
    /// is left untouched in the store.
    /// </summary>
    private async Task HandlePresetTypeAsync<TAbrSetting, TAssrSetting, TAepsSetting, TDpoaeSetting>(
        DeviceType deviceType,
        Guid presetSeedId,
        List<Guid> supportedPresetTypes,
        Func<TAbrSetting, TAbrSetting, bool> abrSettingMatchPredicate,
        Func<TAssrSetting, TAssrSetting, bool> assrSettingMatchPredicate,
        Func<TAepsSetting, TAepsSetting, bool> aepsSettingMatchPredicate,
        Func<TDpoaeSetting, TDpoaeSetting, bool> dpoaeSettingMatchPredicate,
        CancellationToken cancellationToken)
        where TAbrSetting : class
        where TAssrSetting : class
        where TAepsSetting : class
        where TDpoaeSetting : class
    {
        if (supportedPresetTypes.Contains(Signatures.InstrumentMeasurementPresetAbr))
        {
            await RunSeedAsync<TAbrSetting>(Signatures.InstrumentMeasurementPresetAbr, deviceType, presetSeedId, abrSettingMatchPredicate, cancellationToken);
        }

        if (supportedPresetTypes.Contains(Signatures.InstrumentMeasurementPresetAssr))
        {
            await RunSeedAsync<TAssrSetting>(Signatures.InstrumentMeasurementPresetAssr, deviceType, presetSeedId, assrSettingMatchPredicate, cancellationToken);
        }

        if (supportedPresetTypes.Contains(Signatures.InstrumentMeasurementPresetAeps))
        {
            await RunSeedAsync<TAepsSetting>(Signatures.InstrumentMeasurementPresetAeps, deviceType, presetSeedId, aepsSettingMatchPredicate, cancellationToken);
        }

        if (supportedPresetTypes.Contains(Signatures.InstrumentMeasurementPresetDpoae))
        {
            await RunSeedAsync<TDpoaeSetting>(Signatures.InstrumentMeasurementPresetDpoae, deviceType, presetSeedId, dpoaeSettingMatchPredicate, cancellationToken);
        }
    }

    /// <summary>
    /// Deactivates all database presets, then adds new seed presets and
    /// reactivates the database presets that match active seed presets.
    /// </summary>
    /// <param name="presetSeedId">The id to get seed presets from the (code first) SeedsService.</param>
    /// <param name="presetSettingMatchPredicate">The predicate used to decide whether a preset with its setting is already saved to the database.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    private async Task RunSeedAsync<T>(
        Guid presetType,
        DeviceType deviceType,
        Guid presetSeedId,
        Func<T, T, bool> presetSettingMatchPredicate,
        CancellationToken cancellationToken) where T : class
    {
        // The seed provider is registered under the seed id; if none exists for this setting type,
        // the kind is skipped before any stored preset is deactivated.
        if (!_typeResolverService.IsResolvable<IProvideMeasurementPresetsSeedsService<T>>(presetSeedId))
        {
            _logger.Warning($"Skipping preset seed with id '{presetSeedId}' because no implementation of IProvideMeasurementPresetsSeedsService of type {typeof(T)} was found with this seed id as registration key (Autofac).");
            return;
        }

        // Next, all stored presets of this kind are loaded once, and each is paired with its
        // deserialized setting. Both the deactivation pass and the matching pass work on this same
        // list.
        var seedsService = _typeResolverService.Resolve<IProvideMeasurementPresetsSeedsService<T>>(presetSeedId);

        // Get the current presets from the database
        var dbPresets = (await _loadInstrumentMeasurementPresetListService.LoadByPresetTypeIdAsync(presetType, cancellationToken))
            .Select(p => new
            {
                Preset = p,
                Setting = _deserializationProviderService.Deserialize<T>(p?.ConfigurationBlob)
            })
            .ToList();

        // Static, so it captures nothing and gets the predicate as an argument. Name and
        // description are compared ordinally and case-sensitively, with two nulls counting as
        // equal; for example, "ABR 35" and "abr 35" do not match.
        static bool PresetIsMatch((string? Name, string? Description, T PresetSetting) preset1, (string? Name, string? Description, T PresetSetting) preset2, Func<T, T, bool> presetSettingMatchPredicate)
        {
            return string.Equals(preset1.Name, preset2.Name, StringComparison.Ordinal)
                 && string.Equals(preset1.Description, preset2.Description, StringComparison.Ordinal)
                    && presetSettingMatchPredicate(preset1.PresetSetting, preset2.PresetSetting);
        }

        // Deactivate all active presets
        foreach (var preset in dbPresets.Select(p => p?.Preset))
        {
            // Null entries from the loaded list are skipped here as well as in the matching pass.
            if (preset is null)
            {
                continue;
            }

            // Only active presets are written, so presets that are already inactive cause no
            // update; after this loop every non-null stored preset of this kind is inactive.
            if (preset.IsActive)
            {
                preset.IsActive = false;
                // The objects in the list are changed in place, so the matching pass below sees
                // them as inactive; matching itself does not look at IsActive.
                await _saveInstrumentMeasurementPresetService.UpdateInstrumentMeasurementPresetAsync(preset, cancellationToken);
            }
        }

        // Add new presets or reactivate existing ones
        var commonSystemConfiguration = _loadCommonSystemConfigurationService.Load();
        // An unknown or null language name makes this constructor throw after the deactivations,
        // and SeedAsync then rolls them back.
        var currentCulture = new CultureInfo(commonSystemConfiguration.SystemLanguage);

        // Each seed is a pair: the first item holds the preset's name, description, category and
        // active flag, and the second holds its setting.
        var seedPresets = seedsService.Get(currentCulture);
        // If the names returned for the current culture differ from the stored ones, nothing
        // matches, so every seed is added again and the old presets stay deactivated.
        foreach (var seedPreset in seedPresets)
        {
            // Matches are looked up only among presets loaded before this loop, so presets added
            // in this run are never matched. Two seed entries that match each other but nothing in
            // the store are therefore both added.
            var dbPresetsMatches = dbPresets
                .Where(dbPreset => PresetIsMatch((dbPreset?.Preset.Name, dbPreset?.Preset.Description, dbPreset?.Setting), (seedPreset.Item1?.Name, seedPreset.Item1?.Description, seedPreset.Item2), presetSettingMatchPredicate))
                .Select(dbPreset => dbPreset?.Preset)
                .ToList();

            // Add a preset if it doesn't exist in the database
            if (!dbPresetsMatches.Any())
            {
                // Serialize the preset setting
                var serializedSetting = _serializationProviderService.Serialize(seedPreset.Item2);

                // The new preset gets a fresh id and its device type as an int, and it copies the
                // seed's active flag, so an inactive seed is still added but stays inactive.
                var seedInstrumentMeasurementPreset = seedPreset.Item1;
                var instrumentMeasurementPreset = new InstrumentMeasurementPreset()
                {
                    Id = Guid.NewGuid(),
                    Name = seedInstrumentMeasurementPreset.Name,
                    Description = seedInstrumentMeasurementPreset.Description,
                    Category = seedInstrumentMeasurementPreset.Category,
                    PresetTypeId = presetType,
                    DeviceType = (int)deviceType,
                    ConfigurationBlob = serializedSetting,
                    IsActive = seedInstrumentMeasurementPreset.IsActive
                };
                // Added within the same transaction as the deactivations, so a later failure
                // removes it again.
                await _saveInstrumentMeasurementPresetService.AddInstrumentMeasurementPresetAsync(instrumentMeasurementPreset, cancellationToken);
            }
            // Activate preset if it does exist in the database and is set to active
            else if (seedPreset.Item1.IsActive)
            {
                // Activate the 1st preset if it does exist
                var firstPreset = dbPresetsMatches.First();
                // Only the first match in load order is reactivated; for example, with two
                // matching stored presets, the second stays inactive. An inactive seed with a
                // match leaves the match inactive.
                firstPreset.IsActive = true;
                // This is the only write for an existing match, so a matched preset keeps its
                // stored name, description, category and setting unchanged.
                await _saveInstrumentMeasurementPresetService.UpdateInstrumentMeasurementPresetAsync(firstPreset, cancellationToken);
            }
        }
    }
}
