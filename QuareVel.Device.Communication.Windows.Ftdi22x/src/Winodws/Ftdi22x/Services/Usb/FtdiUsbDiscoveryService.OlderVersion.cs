/*
 * Enumerates FTDI devices through the D2XX driver and builds a channel record for each device that
 * passes the restriction check. Each record's connection string carries the index, serial number,
 * description, location id, type signature and device control options. The device count is read
 * first, then the node details for that many devices. A non-OK status at either step is logged and
 * an empty list is returned. Any exception inside the loop is logged, and the list collected so
 * far is returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FTD2XX_NET;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Winodws.Ftdi22x.Model;
using QuareVel.Extensions;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging;
using QuareVel.Infrastructure.Logging.ExtensionMethods;
using QuareVel.Infrastructure.Settings.Contracts.Services;
using static FTD2XX_NET.FTDI;

namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Services.Usb
{
    public class FtdiUsbDiscoveryService : IProvideCommunicationChannelTypeDiscoveryService 
    {
        private readonly IProvideUsbRestrictionService _usbRestrictionService;
        private readonly IProvideDeviceControlOptionsService _deviceControlOptionsService;
        private readonly IProvideSettingStringBuilderService _connectionStringBuilderService;
        private static readonly ILog _logger = LogProvider.For<FtdiUsbDiscoveryService>();

        public async Task<IList<CommunicationChannelInformationData>> CollectCommunicationChannelTypeInformationDataAsync()
        {
            var result = new List<CommunicationChannelInformationData>();

            var ftdiList = new FTDI();

            FT_STATUS ftStatus;

            uint deviceCount = 0;
            try
            {
                ftStatus = ftdiList.GetNumberOfDevices(ref deviceCount);

                if (ftStatus != FT_STATUS.FT_OK)
                {
                    _logger.Error($"Failure while determining USB count. Driver reported: {ftStatus}");
                    return result;
                }

                _logger.Debug($"Found [{deviceCount}] FTDI device/s.");

                // The node array is sized from the device count read just before.
                var deviceInformationList = new FT_DEVICE_INFO_NODE[deviceCount];

                _logger.Debug("Quering detailed device infformation.");
                ftStatus = ftdiList.GetDeviceList(deviceInformationList);
                if (ftStatus != FT_STATUS.FT_OK)
                {
                    _logger.Error($"Failure while querying USB device information. Driver reported: {ftStatus}");
                    return result;
                }

                _logger.Debug($"Found [{deviceCount}] FTDI device/s with device node info.");

                for (var index = 0; index < deviceInformationList.Length; index++)
                {
                    _logger.Debug($"Evaluating USB Device {index}");

                    // Waits 50 ms before each device, so four devices add about 200 ms. This is
                    // the method's only await.
                    await Task.Delay(50);

                    var item = deviceInformationList[index];

                    _logger.Debug($"[{item.SerialNumber}] [{item.Description}] has been detected as FTDI Device.");

                    var isAccuScreenFtdi = string.Compare(item.Description, FtdiEpromDescription.AccuScreen, StringComparison.InvariantCultureIgnoreCase) == 0;
                    var isAlgo7IFtdi = string.Compare(item.Description, FtdiEpromDescription.Algo7I, StringComparison.InvariantCultureIgnoreCase) == 0;
                    var isSentieroFtdi = string.Compare(item.Description, FtdiEpromDescription.SentieroDesktop, StringComparison.InvariantCultureIgnoreCase) == 0;

                    // The location id is formatted as eight uppercase hex digits without a prefix.
                    // For example, LocId 0x2114 becomes "00002114".
                    var usbLocationId = string.Format("{0:X8}", item.LocId);
                    _logger.Debug($"USB Device {index} - [{usbLocationId}] [{item.SerialNumber}] - is identified as FTDI Device [{item.Description}]");

                    var restrictedByConfig = _usbRestrictionService.IsRestricted(item.LocId);

                    // Non-short-circuit operators, so every term is evaluated. A device is skipped
                    // only when its description matches one of the three known kinds and the
                    // restriction service also reports its location as restricted. Any other
                    // description is never skipped.
                    var isRestricted = (isAccuScreenFtdi | isSentieroFtdi | isAlgo7IFtdi) & restrictedByConfig;

                    if (isRestricted)
                    {
                        _logger.Debug($"USB Device {index} - [{usbLocationId}] [{item.SerialNumber}] - is explicitly restricted and not available for communication");
                        continue;
                    }

                    _logger.Debug($"USB Device {index} - [{usbLocationId}] [{item.SerialNumber}] - is NOT restricted");

                    // The index is the device's position in this enumeration, so it is only valid
                    // for this enumeration order.
                    var ftdiIndex = Convert.ToUInt32(index);
                    var deviceControlOptions = _deviceControlOptionsService.Get(item);

                    // Arguments alternate between a parameter key and its value. The device
                    // control options are stored as their integer value.
                    var connectionString = _connectionStringBuilderService.Build
                        (ConnectionStringParameter.InternalDeviceId, ftdiIndex,
                            ConnectionStringParameter.Serial, item.SerialNumber,
                            ConnectionStringParameter.ProductDescription, item.Description,
                            ConnectionStringParameter.UsbLocationId, usbLocationId,
                            ConnectionStringParameter.Type, ConnectionStringParameter.FtdiTypeSignature,
                            ConnectionStringParameter.DeviceControlOptions, (int)deviceControlOptions);
                    _logger.Debug($"USB Device {index} - [{usbLocationId}] [{item.SerialNumber}] - Adding connection string [{connectionString}]");

                    // This check runs after the connection string is built. If it throws, the
                    // catch below ends the whole loop and returns the channels collected so far.
                    item.Description.VerifiyNotEmpty(nameof(item.Description));

                    var commInfo = new CommunicationChannelInformationData(
                        connectionString,
                        ConnectionStringParameter.FtdiTypeSignature, 
                        usbLocationId, false);

                    result.Add(commInfo);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while determining USB devices. Check if vendor driver is installed.");
            }

            return result;
        }
    }
}
