/*
 * Declares a switch-off request over a channel. It takes a message container source id and returns
 * a DeviceErrorCode instead of a bool.
 */
using QuareVel.JALROVEX.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface ISwitchOffDeviceService
{
    Task<DeviceErrorCode> SwitchOffAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
