/*
 * The vendor id sits in the upper 16 bits, the product id in the lower 16.
 */
namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Model
{
    public enum ProductIdVendorId : uint
    {
        Type1077DockingStation = 0x0C330020,
        FtdiDefault = 0x04036001
    }
}
