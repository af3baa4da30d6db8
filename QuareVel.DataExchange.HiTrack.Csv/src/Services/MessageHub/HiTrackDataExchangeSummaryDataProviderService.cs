/*
 * Builds a text summary of a HiTrack data exchange. The text is the preset name, when known,
 * followed by lines taken from resource strings for the import result.
 */
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.MessageHub;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.DataExchange.HiTrack.Csv.ResourceFiles;
using System.Text;

namespace QuareVel.DataExchange.HiTrack.Csv.Services.MessageHub;

internal class HiTrackDataExchangeSummaryDataProviderService : IProvideHiTrackDataExchangeSummaryDataService
{
    /// <summary>
    /// Returns an empty string when both the preset and the import data are null. The preset name
    /// is followed by ": " without a line break, so the first import line continues on the same
    /// line.
    /// </summary>
    public string Get(HiTrackDataExchangeSummaryData hiTrackDataExchangeSummaryData)
    {
        var buffer = new StringBuilder();
        if (hiTrackDataExchangeSummaryData.Preset != null)
        {
            buffer.Append($"{hiTrackDataExchangeSummaryData.Preset.Name}: ");
        }

        if (hiTrackDataExchangeSummaryData.ImportSummaryData != null)
        {
            var importSummary = GetImportSummary(hiTrackDataExchangeSummaryData.ImportSummaryData);
            // A blank import summary is skipped, leaving only "Name: " or an empty string.
            if (!string.IsNullOrWhiteSpace(importSummary))
            {
                buffer.AppendLine(importSummary);
            }
        }
        return buffer.ToString();
    }

    private string GetImportSummary(HiTrackImportSummaryData? hiTrackImportSummaryData)
    {
        // A configuration error returns its single line. The pick-list and device-sync flags are
        // then not reported.
        if (hiTrackImportSummaryData?.IsConfigurationError == true)
        {
            return Resources.HiTrackImportSummaryData_IsConfigurationError_Yes;
        }

        var buffer = new StringBuilder();

        // Checks for true and for false separately, so a null summary object yields neither
        // pick-list line.
        if (hiTrackImportSummaryData?.IsPickListDataImported == true)
        {
            buffer.AppendLine(Resources.HiTrackImportSummaryData_IsPickListDataImported_Yes);
        }
        if (hiTrackImportSummaryData?.IsPickListDataImported == false)
        {
            buffer.AppendLine(Resources.HiTrackImportSummaryData_IsPickListDataImported_No);
        }
        if (hiTrackImportSummaryData?.IsDeviceSyncRecommended == true)
        {
            buffer.AppendLine(Resources.HiTrackImportSummaryData_IsDeviceSyncRecommended_Yes);
        }
        return buffer.ToString();
    }
}
