namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement;

/// <summary>
/// Gets a service providing instrument type id from an <see cref="ASAG.Model.DeviceManagement.AsagDevice" />.
/// </summary>
public interface IProvideAsagInstrumentTypeService
{
    /// <summary>
    /// Gets the instrument type based on the device type.
    /// </summary>
    /// <param name="deviceType">The device type.</param>
    /// <param name="hardwareVersion">The device hardware version.</param>
    /// <returns>Null in case the device type could not be converted.</returns>
    Guid? Get(int deviceType, uint hardwareVersion = default);
}
