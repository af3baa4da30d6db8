/*
 * Declares a reboot request over a channel. It takes a message container source id and returns a
 * DeviceErrorCode instead of a bool.
 */
using QuareVel.JALROVEX.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface IRebootDeviceService
{
    Task<DeviceErrorCode> RebootAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
