using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;

public interface IUploadFirmwareService
{
    /// <summary>
    /// Copies the firmware package to the device and installs it.
    /// </summary>
    Task<DeviceErrorCode> UploadAsync(IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext, FirmwarePackage firmwarePackage, DeviceStorage deviceStorageInformation, CancellationToken cancellationToken);
}
