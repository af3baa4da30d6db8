/*
 * The manufacturer name with optional manufacturer code and device type numbers.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideManufacturerInformation
    {
        string ManufacturerName { get; set; }
        int? ManufacturerCode { get; set; }
        int? DeviceType { get; set; }
    }
}
