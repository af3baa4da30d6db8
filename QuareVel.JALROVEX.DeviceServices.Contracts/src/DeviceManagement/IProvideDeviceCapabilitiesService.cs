using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface IProvideDeviceCapabilitiesService
{
    /// <summary>
    /// Gets the configuration limits of the device type.
    /// </summary>
    IProvideDeviceConfigurationCapabilities GetDeviceConfigurationCapabilities(DeviceType deviceType);
}
