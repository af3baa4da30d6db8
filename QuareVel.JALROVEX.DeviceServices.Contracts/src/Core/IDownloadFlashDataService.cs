using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface IDownloadFlashDataService
{
    /// <summary>
    /// Reads the whole flash data of the device.
    /// </summary>
    Task<(bool, byte[])> TryDownloadAsync(ICommunicationChannelService communicationChannelService, AsagDevice asagDevice, CancellationToken cancellationToken);
}
