/*
 * Limits supported devices to the single packed USB id 0x0C330020, which the base class checks.
 */
using System.Collections.Generic;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb.Restriction;

public class AccuScreenUsbRestrictionService
		: UsbRestrictionServiceBase
{
	public AccuScreenUsbRestrictionService() : base(new List<uint>() { 0x0C330020 }) { }
}
