namespace QuareVel.DataExchange.HiTrack.Csv.Services.Configuration;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Configuration;
using QuareVel.DataExchangeManagement.Services;
using System;
using System.Linq;
using QuareVel.Serialization.Contracts.Services;


public class HiTrackConfigurationService : IHiTrackConfigurationService
{
    #region Fields

    private readonly ILoadDataExchangeConfigurationPresetListService _loadDataExchangeConfigurationPresetListService;
    private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;

    #endregion

    #region Constructor

    public HiTrackConfigurationService(
        ILoadDataExchangeConfigurationPresetListService loadDataExchangeConfigurationPresetListService,
        IEntityDeserializationProviderService<string> deserializationProviderService
    )
    {
        _loadDataExchangeConfigurationPresetListService = loadDataExchangeConfigurationPresetListService ?? throw new ArgumentNullException(nameof(loadDataExchangeConfigurationPresetListService));
        _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
    }

    #endregion

    /// <summary>
    /// Looks up a stored export preset by id, but only among HiTrack CSV presets; a matching id of
    /// another exchange type yields null.
    /// </summary>
    public HiTrackConfigurationSetting GetSetting(Guid settingId)
    {
        var preset = _loadDataExchangeConfigurationPresetListService.Load().FirstOrDefault(p => p.Id == settingId && p.DataExchangeSystemTypeId == Signatures.DataExchangeHiTrackCsv);

        if (preset == null)
        {
            return null;
        }

        // The stored blob may fail to deserialize to a setting; a null result is passed through
        // unchanged.
        var configurationSetting = _deserializationProviderService.Deserialize<HiTrackConfigurationSetting>(preset.ConfigurationBlob);

        // Whatever flags were stored, a loaded setting is always treated as export-only.
        if (configurationSetting != null)
        {
            configurationSetting.IsImport = false;
            configurationSetting.IsExport = true;
        }

        return configurationSetting;
    }
}
