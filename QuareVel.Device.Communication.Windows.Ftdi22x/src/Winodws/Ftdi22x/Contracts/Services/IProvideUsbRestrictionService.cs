/*
 * Declares a filter that decides which FTDI USB devices are supported, tested either from a driver
 * device-info node or from a WMI device id string.
 */
using System.Collections.Generic;
using FTD2XX_NET;
using QuareVel.Infrastructure.Annotations;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services
{
    public interface IProvideUsbRestrictionService
    {
        IEnumerable<uint> SupportedUsbIds { get;  }
        bool IsSupported(FTDI.FT_DEVICE_INFO_NODE ftdiDeviceInfoNode);
        bool IsSupported([CanBeNull]string wmiDeviceId);
    }
}
