/*
 * Contract that derives the channel's device control options from an FTDI device info node
 * returned by the wrapper.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Windows.Ftdi22xWrapper;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;

internal interface IProvideDeviceControlOptionsService
{
	DeviceControlOptions Get(FtdiPortWrapper.FT_DEVICE_INFO_NODE ftdiDeviceInfo);
}
