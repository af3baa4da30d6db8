using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface IProvideDeviceInformationService
{
    /// <summary>
    /// Reads the device information; the device is null when it could not be read or is not supported.
    /// </summary>
    Task<Tuple<AsagDevice, DeviceErrorCode>> TryGetAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);
}
