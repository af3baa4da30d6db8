/*
 * Accepts only packed id 0x04036001, which the base class splits into VID 0403 and PID 6001.
 */
using System.Collections.Generic;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;

public class FtdiDefaultUsbRestrictionService
		: UsbRestrictionServiceBase
{
	public FtdiDefaultUsbRestrictionService() : base(new List<uint>() { 0x04036001 }) { }
}
