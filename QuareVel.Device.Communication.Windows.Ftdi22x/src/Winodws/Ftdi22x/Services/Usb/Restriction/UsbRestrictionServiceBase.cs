/*
 * Filters FTDI devices against a list of packed vendor/product ids that subclasses fill, and an
 * empty list accepts any device. Node checks compare the node ID directly. WMI id checks rebuild a
 * USB\VID_xxxx&PID_xxxx prefix from each packed id and test whether the string starts with it.
 */
using System.Collections.Generic;
using System.Linq;
using FTD2XX_NET;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services;

// ReSharper disable InconsistentNaming

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb.Restriction
{
    public abstract class UsbRestrictionServiceBase : IProvideUsbRestrictionService
    {
        protected List<uint> SupportedUsbIdsList;

        public IEnumerable<uint> SupportedUsbIds
        {
            get { return SupportedUsbIdsList; }
        }

        protected UsbRestrictionServiceBase()
        {
            SupportedUsbIdsList = new List<uint>();
        }

        public virtual bool IsSupported(FTDI.FT_DEVICE_INFO_NODE ftdiDeviceInfoNode)
        {
            { // support all devices - empty list
                return SupportedUsbIds == null || !SupportedUsbIds.Any() || SupportedUsbIds.Any(d => d == ftdiDeviceInfoNode.ID);
            }
        }

        public virtual bool IsSupported(string wmiDeviceId)
        {
                // A null or empty id is rejected even when the list is empty, unlike in the node
                // overload.
                if (string.IsNullOrEmpty(wmiDeviceId))
                {
                    return false;
                }

                if (SupportedUsbIds == null || !SupportedUsbIds.Any())
                {
                    return true;
                }

                foreach (var id in SupportedUsbIds)
                {
                    ushort vid = (ushort) (id >> 16);
                    // Shifting a uint left then right clears the upper half, so 0x04036001 gives
                    // vid 0x0403 and pid 0x6001.
                    ushort pid = (ushort) ((id << 16) >> 16);

                    // X4 gives four uppercase hex digits, and StartsWith compares case-sensitively
                    // against the WMI text.
                    string vidPid = $"USB\\VID_{vid:X4}&PID_{pid:X4}";

                    if (wmiDeviceId.StartsWith(vidPid))
                    {
                        return true;
                    }
                }

                return false;
        }
    }
}
