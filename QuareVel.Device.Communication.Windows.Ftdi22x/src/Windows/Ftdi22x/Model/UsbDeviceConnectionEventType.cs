/*
 * Kinds of USB device event, with explicit values 0 and 1.
 */
namespace QuareVel.Device.Communication.Windows.Ftdi22x.Model;

internal enum UsbDeviceConnectionEventType
{
	DeviceConnected = 0,
	DeviceDisconnected = 1
}
