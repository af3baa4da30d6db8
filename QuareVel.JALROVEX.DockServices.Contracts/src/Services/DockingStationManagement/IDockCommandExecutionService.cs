/*
 * Declares running a command over a given communication channel within a millisecond timeout,
 * either synchronously or asynchronously with cancellation.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;

public interface IDockCommandExecutionService
{
    /// <summary>
    /// Because the timeout is a ushort, it can be at most 65535 ms, about 65.5 seconds.
    /// </summary>
    void Execute(ICommunicationChannelService communicationChannelService, ushort maxTimeoutMs);

    Task ExecuteAsync(ICommunicationChannelService communicationChannelService, ushort maxTimeoutMs, CancellationToken cancellationToken);
}
