/*
 * Reads HiTrack CSV export settings out of data-exchange presets and keeps per-import-kind
 * checksums in system configuration. GetSetting filters the preset list by id and by the HiTrack
 * CSV system type, deserializes the preset's configuration blob and forces the result into export
 * mode. LoadCheckSums and StoreCheckSums use one configuration entry, keyed by the setting id and
 * by the setting name exposed by LoadHiTrackPickListInformationService, so checksums of different
 * settings stay apart. The constructor throws ArgumentNullException if any of the four
 * collaborators is null.
 */
namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Configuration;
using QuareVel.DataExchangeManagement.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.Serialization.Contracts.Services;


public class HiTrackConfigurationService : IHiTrackConfigurationService
{
    #region Fields

    private readonly ILoadDataExchangeConfigurationPresetListService _loadDataExchangeConfigurationPresetListService;
    private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
    private readonly ILoadSystemConfigurationService<HiTrackPickListImportInformation> _loadSystemConfigurationService;
    private readonly ISaveSystemConfigurationService<HiTrackPickListImportInformation> _saveSystemConfigurationService;

    #endregion

    #region Constructor

    public HiTrackConfigurationService(
        ILoadDataExchangeConfigurationPresetListService loadDataExchangeConfigurationPresetListService,
        IEntityDeserializationProviderService<string> deserializationProviderService,
        ILoadSystemConfigurationService<HiTrackPickListImportInformation> loadSystemConfigurationService,
        ISaveSystemConfigurationService<HiTrackPickListImportInformation> saveSystemConfigurationService
    )
    {
        _loadDataExchangeConfigurationPresetListService = loadDataExchangeConfigurationPresetListService ?? throw new ArgumentNullException(nameof(loadDataExchangeConfigurationPresetListService));
        _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
        _loadSystemConfigurationService = loadSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadSystemConfigurationService));
        _saveSystemConfigurationService = saveSystemConfigurationService ?? throw new ArgumentNullException(nameof(saveSystemConfigurationService));
    }

    #endregion

    public HiTrackConfigurationSetting GetSetting(Guid settingId)
    {
        // Load() returns the whole preset list on every call. A preset with the right id but
        // another system type counts as missing, so null is returned for it.
        var preset = _loadDataExchangeConfigurationPresetListService.Load().FirstOrDefault(p => p.Id == settingId && p.DataExchangeSystemTypeId == Signatures.DataExchangeHiTrackCsv);

        if (preset == null)
        {
            return null;
        }

        // A null result from the deserializer is passed through unchanged, and the flags below are
        // skipped.
        var configurationSetting = _deserializationProviderService.Deserialize<HiTrackConfigurationSetting>(preset.ConfigurationBlob);

        if (configurationSetting != null)
        {
            // Whatever flags the stored blob holds, the returned setting is always marked
            // export-only.
            configurationSetting.IsImport = false;
            configurationSetting.IsExport = true;
        }

        return configurationSetting;
    }

    /// <summary>
    /// The checksums of a setting are one system configuration entry whose component id is the
    /// setting's (preset's) id; kinds without a stored checksum are left out.
    /// </summary>
    public Dictionary<HiTrackImportKind, string> LoadCheckSums(Guid settingId)
    {
        var information = _loadSystemConfigurationService.Load(settingId, LoadHiTrackPickListInformationService.ConfigurationSettingHiTrackPickListImportInformation);
        var checkSums = new Dictionary<HiTrackImportKind, string>();
        // Walks every enum value. When no entry is stored, information is null, every lookup
        // yields null and the result is an empty dictionary; kinds with an empty string are
        // dropped the same way.
        foreach (HiTrackImportKind importKind in Enum.GetValues(typeof(HiTrackImportKind)))
        {
            var checkSum = information?.GetChecksum(importKind);
            if (!string.IsNullOrEmpty(checkSum))
                checkSums[importKind] = checkSum!;
        }

        return checkSums;
    }

    /// <summary>
    /// Replaces the stored checksums of the setting with the given ones.
    /// </summary>
    public void StoreCheckSums(Guid settingId, Dictionary<HiTrackImportKind, string> newCheckSums)
    {
        // Starts from a fresh object, so a kind that is absent from newCheckSums loses its stored
        // checksum instead of keeping the old one. A null newCheckSums throws in the foreach
        // before anything is saved.
        var information = new HiTrackPickListImportInformation();
        foreach (var checkSum in newCheckSums)
            information.SetChecksum(checkSum.Key, checkSum.Value);

        // Uses the same component id and setting name as LoadCheckSums, so a later
        // LoadCheckSums(settingId) reads back exactly these values.
        _saveSystemConfigurationService.AddOrUpdateSystemConfiguration(settingId, LoadHiTrackPickListInformationService.ConfigurationSettingHiTrackPickListImportInformation, information);
    }
}
