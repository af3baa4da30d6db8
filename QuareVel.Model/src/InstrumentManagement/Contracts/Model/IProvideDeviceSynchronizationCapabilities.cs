/*
 * Exposes the device's DeviceSynchronizationOption flags, so several permissions combine in one
 * value.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideDeviceSynchronizationCapabilities
    {
        DeviceSynchronizationOption DeviceSynchronizationOptions { get; set; }
    }
}
