using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;

public interface IProvideDeviceStorageInformationService
{
    /// <summary>
    /// Reads the storage information of the device in the synchronization context.
    /// </summary>
    Task<DeviceStorage> GetAsync(IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext, CancellationToken cancellationToken);
}
