/*
 * Declares one asynchronous operation on a communication channel that reports its success as a
 * bool.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;

public interface ICloseDeviceMessageWindowService
{
    Task<bool> TryCloseAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);
}
