using QuareVel.JALROVEX.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface ISetupCommunicationOptionsService
{
    /// <summary>
    /// Sends the heartbeat and encryption options to the device.
    /// </summary>
    Task<DeviceErrorCode> ApplyOptionsAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
