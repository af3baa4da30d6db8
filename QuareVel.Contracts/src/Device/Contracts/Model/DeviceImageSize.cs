namespace QuareVel.Device.Contracts.Model;

/// <summary>
/// Size of a device picture asked from a device image service.
/// </summary>
public enum DeviceImageSize
{
    Smallest,
    Medium,
    Large
}
