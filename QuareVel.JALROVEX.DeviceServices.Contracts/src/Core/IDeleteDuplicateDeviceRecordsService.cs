using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface IDeleteDuplicateDeviceRecordsService
{
    /// <summary>
    /// Asks the device to delete its duplicate records; returns whether the device acknowledged it.
    /// </summary>
    Task<bool> TryDeleteAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);
}
