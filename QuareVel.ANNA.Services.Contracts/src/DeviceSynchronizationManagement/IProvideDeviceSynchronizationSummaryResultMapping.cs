using QuareVel.ANNA.Dto.DeviceSynchronizationManagement;

namespace QuareVel.ANNA.Services.Contracts.DeviceSynchronizationManagement;

public interface IProvideDeviceSynchronizationSummaryResultMapping
{
    /// <summary>
    /// Maps a device family's own synchronization summary onto the common result.
    /// </summary>
    DeviceSynchronizationSummaryResult MapResult(object deviceSynchronizationSummary);
}
