/*
 * Holds the key names used in FTDI connection strings. Each key but FtdiTypeSignature is its own
 * field name via nameof, while FtdiTypeSignature is the discovery service's channel type as text.
 */
using QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Model
{
    public static class ConnectionStringParameter
    {
        public static string FtdiTypeSignature = $"{FtdiUsbDiscoveryService.CommunicalChannelTypeFtdiUsb}";
        public static string InternalDeviceId = nameof(InternalDeviceId);
        public static string UsbLocationId = nameof(UsbLocationId);
        public static string AlsoKnownAs = nameof(AlsoKnownAs);
        public static string DeviceControlOptions = nameof(DeviceControlOptions);
    }
}
