namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    using System;

    using FTD2XX_NET;

    using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;

    /// <summary>
    /// Defines a <see cref="IUsbRestrictionService"/> for use with the Algo7i USB (FTDI 2232H).
    /// </summary>
    /// <seealso cref="UsbRestrictionServiceBase" />
    public class Algo7IUsbRestrictionService : UsbRestrictionServiceBase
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
            // The base ID match is checked first. A chip whose ID is not listed is rejected
            // without its description being read.
            var isSupported = base.IsSupported(ftdiDeviceInfoNode);

            if (isSupported)
            {
                // Chips that share the same ID are told apart by the description stored on the
                // chip. The match is exact apart from letter case, so extra spaces or suffixes
                // cause rejection.
                isSupported = string.Compare(
                    ftdiDeviceInfoNode.Description,
                    FtdiEpromDescription.Algo7I,
                    StringComparison.InvariantCultureIgnoreCase) == 0;
            }

            return isSupported;
        }
    }
}
