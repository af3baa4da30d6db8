/*
 * A single settable flag for whether the device is initialized.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideDeviceInitializationInformation
    {
        bool IsInitialized { get; set; }
    }
}
