namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery;

using QuareVel.JALROVEX.Model.DeviceManagement;

/// <summary>
/// Provides an interface concerning the device types the ASAG applications are able to communicate with.
/// </summary>
public interface IProvideSupportedDeviceTypesService
{
    /// <summary>
    /// Gets an array of <see cref="DeviceType" />.
    /// </summary>
    DeviceType[] Get();

    /// <summary>
    /// Determines whether the device is a supported one.
    /// </summary>
    /// <param name="deviceType">Type of the device.</param>
    bool IsSupported(DeviceType deviceType);
}
