/*
 * Import entry points for one configuration setting, either blocking or as a task, each returning
 * an overall summary level plus detailed summary data.
 */
#region Using Directives

using System;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Import;

public interface IHiTrackImportService
{
    (HiTrackDataExchangeSummary Summary, HiTrackImportSummaryData ImportSummaryData) Import(HiTrackConfigurationSetting setting, Guid messageContainerSourceId, bool skipAlreadyImportedFiles);

    /// <summary>
    /// Takes the same inputs as Import plus a cancellation token, and resolves to the same tuple.
    /// </summary>
    Task<(HiTrackDataExchangeSummary Summary, HiTrackImportSummaryData ImportSummaryData)> ImportAsync(HiTrackConfigurationSetting setting, Guid messageContainerSourceId, bool skipAlreadyImportedFiles, CancellationToken cancellationToken);
}
