/*
 * A nullable flag for whether the device is a wireless tracking device.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideDeviceTrackingInformation
    {
        bool? IsPathTrackWirelessDevice { get; set; }
    }
}
