/*
 * Declares a reachability check over a channel that is bounded by a maximum retry count and a
 * timeout in milliseconds, both given as ushort.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface IPingDeviceService
{
    Task<bool> CanPingAsync(ICommunicationChannelService communicationChannelService, ushort maxPingRetries, ushort maxTimeoutMs, CancellationToken cancellationToken);
}
