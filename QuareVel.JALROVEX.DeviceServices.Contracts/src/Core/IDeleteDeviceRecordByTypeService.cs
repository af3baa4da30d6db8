using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface IDeleteDeviceRecordByTypeService
{
    /// <summary>
    /// Deletes every record of the given type on the device.
    /// </summary>
    Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService, FlashDataRecordIdentifier flashDataRecordIdentifier, CancellationToken cancellationToken);
}
