using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;

namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;

public interface IConfigureDeviceSynchronizationOptionsService
{
    /// <summary>
    /// Works out which synchronization steps run for the device, from its type and its licence.
    /// </summary>
    DeviceSynchronizationOption Configure(AsagDevice device, License deviceLicenseInformation);
}
