using QuareVel.JALROVEX.Model.DeviceManagement;

namespace QuareVel.ANNA.Services.Contracts.InstrumentManagement.MeasurementPresetSeeding;

/// <summary>
/// Tells which device types, and which of their measurement preset types, the application system supports.
/// </summary>
public interface IProvideSupportedMeasurementPresetDeviceTypesService
{
    IEnumerable<DeviceType> GetSupportedDeviceTypes();

    IEnumerable<Guid> GetSupportedPresetTypes(DeviceType deviceType);
}
