/*
 * Accepts a device only if its packed id matches 0x4036001 and its EEPROM description equals the
 * Algo7I or Algo3I value, ignoring case under invariant culture rules. Only the info node overload
 * adds this description check; the WMI id string overload still tests the id alone.
 */
using System.Collections.Generic;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Windows.Ftdi22xWrapper;
using StringComparison=System.StringComparison;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;

public class AlgoUsbRestrictionService
		: UsbRestrictionServiceBase
{
	public AlgoUsbRestrictionService() : base(new List<uint>() { 0x4036001 }) { }


	public override bool IsSupported(FtdiPortWrapper.FT_DEVICE_INFO_NODE ftdiDeviceInfoNode)
	{
		var isSupported = base.IsSupported(ftdiDeviceInfoNode);

		// - now check for supported description

		if (isSupported == true) {
			isSupported = string.Compare(ftdiDeviceInfoNode.Description, DeviceEpromDescription.Algo7I, StringComparison.InvariantCultureIgnoreCase) == 0
			              ||
			              string.Compare(ftdiDeviceInfoNode.Description, DeviceEpromDescription.Algo3I, StringComparison.InvariantCultureIgnoreCase) == 0;
		}

		return isSupported;
	}
}
