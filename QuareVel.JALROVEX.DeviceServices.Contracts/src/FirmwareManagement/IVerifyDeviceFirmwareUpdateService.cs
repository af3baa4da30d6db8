/*
 * Declares a synchronous check that compares a firmware package with the device storage in a
 * synchronization context. It returns a FirmwareUpdateAvailability instead of a bool.
 */
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;

public interface IVerifyDeviceFirmwareUpdateService
{
    FirmwareUpdateAvailability IsUpdateAvailable(IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext, DeviceStorage deviceStorage, FirmwarePackage firmwarePackage);
}
