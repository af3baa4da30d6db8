namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    using System;

    using FTD2XX_NET;

    using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;

    /// <summary>
    /// Defines an <see cref="IUsbRestrictionService"/> for use with the Sentiero Desktop USB (FTDI 2232H).
    /// </summary>
    /// <seealso cref="UsbRestrictionServiceBase" />
    public class SentieroDesktopRestrictionService : UsbRestrictionServiceBase
    {
        /// <summary>
        /// Determines whether the specified <see cref="FTDI.FT_DEVICE_INFO_NODE" /> is supported.
        /// </summary>
        /// <param name="ftdiDeviceInfoNode">The FTDI USB Device Information Node.</param>
        /// <returns>
        ///   <c>true</c> if supported; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsSupported(FTDI.FT_DEVICE_INFO_NODE ftdiDeviceInfoNode)
        {
            // The ID must match before the description is considered. Failing the base check
            // returns false straight away.
            var isSupported = base.IsSupported(ftdiDeviceInfoNode);

            if (isSupported)
            {
                // The ID alone is not enough for this model. The chip's stored description must
                // equal the Sentiero Desktop text, ignoring case under invariant culture, or the
                // device is rejected.
                isSupported = string.Compare(
                    ftdiDeviceInfoNode.Description,
                    FtdiEpromDescription.SentieroDesktop,
                    StringComparison.InvariantCultureIgnoreCase) == 0;
            }

            return isSupported;
        }
    }
}
