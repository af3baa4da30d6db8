using QuareVel.Device.Contracts.Model;

namespace QuareVel.Device.Contracts.Services;

/// <summary>
/// Provides the pictures of one maker's devices; registered keyed by (branding, maker).
/// </summary>
public interface IProvideDeviceImageService
{
    /// <summary>
    /// Returns the picture of the given device type in the given size, or null when there is none.
    /// </summary>
    byte[]? Get(int deviceType, DeviceImageSize deviceImageSize, uint? deviceSerial);
}
