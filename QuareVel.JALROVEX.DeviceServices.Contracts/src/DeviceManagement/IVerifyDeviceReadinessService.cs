using QuareVel.JALROVEX.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface IVerifyDeviceReadinessService
{
    /// <summary>
    /// Checks that the device is ready to exchange data and returns the reason when it is not.
    /// </summary>
    Task<DeviceErrorCode> VerifyAsync(ICommunicationChannelService communicationChannelService, Guid messageContainerSourceId, CancellationToken cancellationToken);
}
