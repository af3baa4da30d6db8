namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    /// <summary>
    /// Defines a <see cref="IUsbRestrictionService"/> for use with the FTDI 2232H.
    /// </summary>
    /// <seealso cref="UsbRestrictionServiceBase" />
    public class FtdiDefaultUsbRestrictionService : UsbRestrictionServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FtdiDefaultUsbRestrictionService"/> class.
        /// </summary>
        public FtdiDefaultUsbRestrictionService()
        {
            // The upper 16 bits are the vendor ID (0x0403) and the lower 16 bits the product ID
            // (0x6001). Only this one combination is accepted.
            this.SupportedUsbIdsList.Add(0x04036001u);
        }
    }
}
