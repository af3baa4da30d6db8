/*
 * Accepts a device whose packed id is 0x04036001 and whose description equals the SentieroDesktop
 * value, compared case-insensitively under invariant culture. A WMI device id string is still
 * judged by id alone, because that overload is inherited unchanged.
 */
using System;
using System.Collections.Generic;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Windows.Ftdi22xWrapper;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;

public class SentieroDesktopRestrictionService
		: UsbRestrictionServiceBase
{
	public SentieroDesktopRestrictionService() : base(new List<uint>() { 0x04036001 }) { }


	public override bool IsSupported(FtdiPortWrapper.FT_DEVICE_INFO_NODE ftdiDeviceInfoNode)
	{
		var isSupported = base.IsSupported(ftdiDeviceInfoNode);

		// - now check for supported description

		if (isSupported == true) {
			isSupported = string.Compare(ftdiDeviceInfoNode.Description, DeviceEpromDescription.SentieroDesktop, StringComparison.InvariantCultureIgnoreCase) == 0;
		}

		return isSupported;
	}
}
