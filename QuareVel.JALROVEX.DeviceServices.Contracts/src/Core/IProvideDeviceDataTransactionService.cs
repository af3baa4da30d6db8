using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.Core;

public interface IProvideDeviceDataTransactionService
{
    /// <summary>
    /// Opens a configuration transaction on the device; call before the configuration commands.
    /// </summary>
    Task<bool> StartAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);

    Task<bool> CommitAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);
}
