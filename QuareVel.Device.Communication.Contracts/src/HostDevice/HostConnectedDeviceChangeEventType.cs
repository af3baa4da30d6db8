/*
 * Kinds of host connected device change, stored as unsigned 16-bit values.
 */
namespace QuareVel.Device.Communication.Contracts.HostDevice
{
    public enum HostConnectedDeviceChangeEventType : ushort
    {
        Added = 0x02,
        Removed = 0x03,
    }
}
