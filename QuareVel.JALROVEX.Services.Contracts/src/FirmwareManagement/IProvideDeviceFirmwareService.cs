namespace QuareVel.JALROVEX.Services.Contracts.FirmwareManagement;

using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.Firmwares;

/// <summary>
/// Gets a service providing the latest firmware available for a device.
/// </summary>
public interface IProvideDeviceFirmwareService
{
    /// <summary>
    /// Gets the latest firmware available that can be used for the related <paramref name="asagDevice"/> if any firmware available.
    /// </summary>
    /// <param name="asagDevice">The device to check the firmware compatibility with.</param>
    FirmwarePackage? GetLatest(AsagDevice asagDevice);

    /// <summary>
    /// Asynchronously gets the latest firmware available that can be used for the related <paramref name="device"/>.
    /// </summary>
    /// <param name="device">The device to check the firmware compatibility with.</param>
    /// <param name="cancellationToken">The token used to await a potential canceling. </param>
    Task<FirmwarePackage?> GetLatestAsync(AsagDevice device, CancellationToken cancellationToken);
}
