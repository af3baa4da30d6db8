/*
 * One int-backed constant; default(UsbIds) is zero, which names no member.
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum UsbIds
    {
        Ftdi = 0x04036001
    }
}
