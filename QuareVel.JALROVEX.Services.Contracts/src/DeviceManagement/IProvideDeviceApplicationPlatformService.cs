namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement;

using QuareVel.ApplicationManagement.Model;

/// <summary>
/// Gets a service providing the <see cref="QuareVel.ASAG.Model.DeviceManagement.AsagDevice.ApplicationPlatform" /> of an <see cref="QuareVel.ASAG.Model.DeviceManagement.AsagDevice" />.
/// </summary>
public interface IProvideDeviceApplicationPlatformService
{
    /// <summary>
    /// Gets the <see cref="QuareVel.ApplicationManagement.Model.ApplicationDevicePlatform" /> from the provided <paramref name="deviceType"/>.
    /// </summary>
    /// <param name="deviceType">The device type.</param>
    ApplicationDevicePlatform? Get(int deviceType);
}
