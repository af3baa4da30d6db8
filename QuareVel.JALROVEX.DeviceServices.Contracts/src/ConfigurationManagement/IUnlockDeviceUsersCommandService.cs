using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;

public interface IUnlockDeviceUsersCommandService
{
    /// <summary>
    /// Sends the command that unlocks the locked users on the device.
    /// </summary>
    Task<bool> TryRunUnlockDeviceUsersCommandAsync(ICommunicationChannelService communicationChannelService, CancellationToken cancellationToken);
}
