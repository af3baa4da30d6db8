/*
 * Lists host-connected devices through WMI by selecting Plug and Play entities whose device id
 * begins with the USB VID_0403 and PID_6001 prefix; the trailing % matches any suffix.
 */
using QuareVel.Device.Communication.HostDevice;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb;

internal class WmiIFtdiUsbListHostConnectedDeviceProviderService
		: WmiIListHostConnectedDeviceProviderServiceBase
{
	protected override string WmiScope => null!;
	protected override string WmiQuery => @"Select * From Win32_PnPEntity Where DeviceId like 'USB\\VID_0403&PID_6001%'";

	public WmiIFtdiUsbListHostConnectedDeviceProviderService(ILogFactoryService logFactoryService)
			: base(logFactoryService) { }
}
