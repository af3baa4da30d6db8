/*
 * Exposes the hardware version as a settable string.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideHardwareInformation
    {
        string HardwareVersion { get; set; }
    }
}
