/*
 * Declares two asynchronous operations on a device communication channel, each taking a
 * cancellation token and reporting its outcome as a bool.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface ICollectDeviceDataGarbageService
{
    Task<bool> TryCollectAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);

    Task<bool> TryEmptyOrphanAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);
}
