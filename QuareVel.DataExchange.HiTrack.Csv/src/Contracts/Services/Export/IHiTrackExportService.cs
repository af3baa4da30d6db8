/*
 * Runs one export for a configuration setting as a task.
 */
#region Using Directives

using System.Threading;
using System.Threading.Tasks;

using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Model;
using QuareVel.Messaging.Contracts.Services;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Contracts.Services.Export;

public interface IHiTrackExportService
{
    /// <summary>
    /// The bool result is the only outcome returned; the messaging service and the cancellation
    /// token both come from the caller.
    /// </summary>
    Task<bool> ExportAsync(HiTrackConfigurationSetting setting, IMessagingService<HiTrackDataExchangeMessageCategory> messagingService, CancellationToken cancellationToken);
}
