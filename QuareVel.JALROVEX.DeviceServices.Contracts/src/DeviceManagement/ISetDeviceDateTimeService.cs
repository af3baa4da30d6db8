using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface ISetDeviceDateTimeService
{
    /// <summary>
    /// Sets the device clock to the current date and time.
    /// </summary>
    Task<bool> TrySetCurrentDateTimeAsync(ICommunicationChannelService communicationChannel, CancellationToken cancellationToken);
}
