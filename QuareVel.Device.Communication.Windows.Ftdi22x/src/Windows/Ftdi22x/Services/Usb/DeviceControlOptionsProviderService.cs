/*
 * Derives device control options from the EEPROM description that the FTDI driver reports for a
 * device. Only the Sentiero Desktop and Algo7I descriptions get an option set. Discovery writes
 * the result into the connection string, and the channel's Open parses it back from there.
 */
using System;
using FTD2XX_NET;
using QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Configuration.Contracts.Services;
using QuareVel.Infrastructure.Settings.Contracts.Services;
using static FTD2XX_NET.FTDI;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb
{
    public class DeviceControlOptionsProviderService : IProvideDeviceControlOptionsService
    {
        public DeviceControlOptions Get(FT_DEVICE_INFO_NODE ftdiDeviceInfoNode)
        {
            var result = DeviceControlOptions.None;

            // The comparison uses the invariant culture and ignores case, so a description that
            // differs only in letter case still matches.
            var isSentieroDesktopFtdi = string.Compare(ftdiDeviceInfoNode.Description, DeviceEpromDescription.SentieroDesktop, StringComparison.InvariantCultureIgnoreCase) == 0;
            var isAlgo7IFtdi = string.Compare(ftdiDeviceInfoNode.Description, DeviceEpromDescription.Algo7I, StringComparison.InvariantCultureIgnoreCase) == 0;
            if (isSentieroDesktopFtdi || isAlgo7IFtdi)
            {
                // With this flag set, the channel's Open waits for up to 15 seconds for DSR before
                // it reports the port as open.
                result = DeviceControlOptions.CanDiscoverDevicePresenceByDsrOn;
            }

            return result;
        }
    }
}
