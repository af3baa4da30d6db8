using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;

public interface IUnlockDeviceUserService
{
    /// <summary>
    /// Unlocks the device users when the current operator holds the permission to do so.
    /// </summary>
    Task<bool> TryUnlockDeviceUsersAsync(IAsagDeviceSynchronizationContext asagSynchronizationContext, CancellationToken cancellationToken);
}
