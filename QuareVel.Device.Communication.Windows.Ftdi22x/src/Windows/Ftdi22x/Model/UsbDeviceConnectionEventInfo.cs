/*
 * Pairs a USB connect or disconnect event with its device id.
 */
namespace QuareVel.Device.Communication.Windows.Ftdi22x.Model;

internal class UsbDeviceConnectionEventInfo
{
	public UsbDeviceConnectionEventType EventType { get; set; }
	public string DeviceId { get; set; }
}
