using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface IUploadFlashDataService
{
    /// <summary>
    /// Writes the raw data to the device flash; empty data counts as success.
    /// </summary>
    Task<bool> TryUploadAsync(ICommunicationChannelService communicationChannelService, AsagDevice asagDevice, byte[] deviceRawData, CancellationToken cancellationToken);
}
