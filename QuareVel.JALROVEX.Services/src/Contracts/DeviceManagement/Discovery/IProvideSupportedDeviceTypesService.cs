/*
 * Lists the supported device types and tests whether a given device type is among them.
 */
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;

namespace QuareVel.JALROVEX.Services.Contracts.DeviceManagement.Discovery
{
    public interface IProvideSupportedDeviceTypesService
    {
        #region methods

        DeviceType[] Get();

        bool IsSupported(DeviceType deviceType);

        #endregion
    }
}
