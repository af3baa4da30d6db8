using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;

public interface IVerifyAdditionalFirmwareFilesUpdateService
{
    /// <summary>
    /// Returns whether the package holds additional firmware files that are missing on the device or
    /// differ from it.
    /// </summary>
    bool IsAdditionalFirmwareFileUpdateAvailable(IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext, DeviceStorage deviceStorage, FirmwarePackage firmwarePackage);
}
