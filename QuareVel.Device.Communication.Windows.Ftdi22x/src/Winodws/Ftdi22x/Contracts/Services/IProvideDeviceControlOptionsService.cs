/*
 * Maps an FTDI driver device-info node to a DeviceControlOptions value; implementations choose the
 * mapping.
 */
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services
{
    public interface IProvideDeviceControlOptionsService
    {
        DeviceControlOptions Get(FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE ftdiDeviceInfo);
    }
}
