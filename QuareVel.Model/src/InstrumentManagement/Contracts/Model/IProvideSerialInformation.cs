/*
 * Exposes the device serial number as a settable string.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideSerialInformation
    {
        string Serial { get; set; }
    }
}
