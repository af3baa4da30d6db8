using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;

public interface IDisplayDeviceMessageService
{
    /// <summary>
    /// Shows the message in a window on the device display.
    /// </summary>
    Task<bool> TryDisplayMessageAsync(ICommunicationChannelService communicationChannelService, string message, CancellationToken cancellationToken);
}
