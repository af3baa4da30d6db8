namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    /// <summary>
    /// Defines an <see cref="IUsbRestrictionService"/> for use with the AccuScreen USB (FTDI 2232H).
    /// </summary>
    /// <seealso cref="UsbRestrictionServiceBase" />
    public class AccuScreenUsbRestrictionService : UsbRestrictionServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccuScreenUsbRestrictionService"/> class.
        /// </summary>
        public AccuScreenUsbRestrictionService()
        {
            // The ID packs the vendor ID into the upper 16 bits and the product ID into the lower
            // 16, so this entry accepts vendor 0x0C33 with product 0x0020.
            this.SupportedUsbIdsList.Add(0x0C330020u);
        }
    }
}
