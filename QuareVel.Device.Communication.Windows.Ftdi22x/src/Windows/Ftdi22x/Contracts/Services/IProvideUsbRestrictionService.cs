/*
 * Filters FTDI devices by packed USB ids, checked against either a driver info node or a WMI
 * device id string.
 */
using System.Collections.Generic;
using QuareVel.Device.Communication.Windows.Ftdi22xWrapper;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;

public interface IProvideUsbRestrictionService
{
	IEnumerable<uint> SupportedUsbIds { get; }

	bool IsSupported(FtdiPortWrapper.FT_DEVICE_INFO_NODE ftdiDeviceInfoNode);
	bool IsSupported(string wmiDeviceId);
}
