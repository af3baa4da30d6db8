using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22xWrapper;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;

/// <summary>
/// Each id packs the vendor id into the high 16 bits and the product id into the low 16 bits.
/// </summary>
public abstract class UsbRestrictionServiceBase
		: IProvideUsbRestrictionService
{
	public IEnumerable<uint> SupportedUsbIds { get; }


	protected UsbRestrictionServiceBase(IEnumerable<uint> supportedUsbIds)
	{
		// The sequence is stored as given and enumerated again on every check.
		SupportedUsbIds = supportedUsbIds;
	}


	/// <summary>
	/// Validates that the port id is supported
	/// </summary>
	/// <param name="ftdiDeviceInfoNode"></param>
	/// <returns></returns>
	public virtual bool IsSupported(FtdiPortWrapper.FT_DEVICE_INFO_NODE ftdiDeviceInfoNode)
	{
		// - all devices are supported if none have been set...

		return
				SupportedUsbIds.Any() == false
				||
				SupportedUsbIds.Any(t => t == ftdiDeviceInfoNode.ID);
	}


	/// <summary>
	/// determines if the wmi device id is supported
	/// </summary>
	/// <param name="wmiDeviceId"></param>
	/// <returns></returns>
	public virtual bool IsSupported(string wmiDeviceId)
	{
		// A null or empty id is rejected even when the list is empty.
		if (String.IsNullOrEmpty(wmiDeviceId) == true) {
			return false;
		}

		// An empty list allows every non-empty id.
		if (SupportedUsbIds.Any() == false) {
			return true;
		}


		// - otherwise check each id

		foreach (var supportedUsbId in SupportedUsbIds) {
			// - convert the id to the format expected

			var vid = (ushort)(supportedUsbId >> 16);
			// Keeps the low 16 bits, the same as a mask of 0xFFFF.
			var pid = (ushort)((supportedUsbId << 16) >> 16);
			// For example, 0x04036001 gives "USB\VID_0403&PID_6001", in upper-case hex padded to
			// four digits.
			var deviceIdStr = $"USB\\VID_{vid:X4}&PID_{pid:X4}";

			// This is a prefix match, so the rest of the id, such as a serial, is ignored.
			if (wmiDeviceId.StartsWith(deviceIdStr) == true) {
				return true;
			}
		}


		// - if we make it here, no device filters made match

		return false;
	}
}
