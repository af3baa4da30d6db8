#region Using Directives

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchangeManagement.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// The data of a summary: the preset that ran, its setting and the import's result.
/// </summary>
public class HiTrackDataExchangeSummaryData
{
    public DataExchangeConfigurationPreset? Preset { get; set; }

    public HiTrackConfigurationSetting? HiTrackConfigurationSetting { get; set; }

    public HiTrackImportSummaryData? ImportSummaryData { get; set; }
}
