/*
 * Writes a QDockEpromInformation into the last 20 bytes of the device's EPROM. It reads the whole
 * image, overwrites the 16-byte logo hash and the 4-byte yyyyMMdd date that follows it, and stores
 * the full image back, so the bytes before that area are written back as they were read. The
 * channel must support both EPROM loading and storing. Invalid input, a failed read or a too-short
 * image return false without writing, and other exceptions are logged and rethrown. The layout
 * matches the one LoadDockingStationEpromInformationService decodes.
 */
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;
using QuareVel.JALROVEX.DockServices.Model;
using QuareVel.JALROVEX.DockServices.Model.DsCommandManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement.Eprom;

/// <summary>
/// This services stores eprom information in the conncted QDock.
/// </summary>
internal class StoreDockingStationEpromInformationService : IStoreQDockEpromInformationService
{
    private readonly ILogger _logger;
    private readonly IProvideMd5HashConverterService _md5HashConverterService;

    /// <summary>
    /// Initializes a new instance of the <see cref="StoreDockingStationEpromInformationService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="md5HashConverterService">The MD5 hash converter service.</param>
    /// <exception cref="System.ArgumentNullException">
    /// logFactoryService
    /// or
    /// md5HashConverterService.
    /// </exception>
    public StoreDockingStationEpromInformationService(ILogFactoryService logFactoryService, IProvideMd5HashConverterService md5HashConverterService)
    {
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        _md5HashConverterService = md5HashConverterService ?? throw new ArgumentNullException(nameof(md5HashConverterService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Stores the specified device synchronization context.
    /// </summary>
    /// <param name="deviceSynchronizationContext">The device synchronization context.</param>
    /// <param name="epromInformation">The eprom information to store in the eprom.</param>
    /// <returns>Value true if storing was succesfull ohterwise value false.</returns>
    /// <exception cref="System.Exception">Failure while reading eprom data.</exception>
    public bool Store(IAsagDeviceSynchronizationContext deviceSynchronizationContext, IQDockEpromInformation epromInformation)
    {
        // The store call takes a whole image that must first be read, so a channel lacking either
        // the load or the store interface cannot be updated and yields false.
        if (deviceSynchronizationContext.CommunicationChannelService is not ILoadCommunicationChannelEpromService loadChannelService)
        {
            return (false);
        }
        if (deviceSynchronizationContext.CommunicationChannelService is not IStoreCommunicationChannelEpromService storeChannelService)
        {
            return (false);
        }

        const int systemVersionDateLength = 4;
        const int logoHashLength = 16;
        const int epromInformationTotalLength = systemVersionDateLength + logoHashLength;

        try
        {
            // Input is checked before the device is touched: the date must turn into its yyyyMMdd
            // digits as an int, and an empty or whitespace hash aborts.
            if (!int.TryParse($"{epromInformation.SystemVersionDate:yyyyMMdd}", out var systemVersionDate) ||
                string.IsNullOrWhiteSpace(epromInformation.ReportLogoHash))
            {
                return false;
            }

            (bool succesfull, byte[]? eprom) = loadChannelService.Load();

            if (!succesfull)
            {
                return false;
            }

            if (eprom.Length < epromInformationTotalLength)
            {
                // The 20-byte area must fit inside the image read back; a shorter image is logged
                // and nothing is written.
                _logger.Info($"EPROM of connected device \"{deviceSynchronizationContext.DeviceConnectionString}\" doesn't have the required size of {epromInformationTotalLength} bytes.");
                return false;
            }

            // GetBytes yields 4 bytes in the machine's byte order, the same order the loading
            // service reads with BitConverter.ToInt32, and they overwrite the final 4 bytes.
            byte[] systemVersionDateBytes = BitConverter.GetBytes(systemVersionDate);
            Array.Copy(systemVersionDateBytes, 0, eprom, eprom.Length - systemVersionDateLength, 4);

            byte[] reportLogoHashBytes = _md5HashConverterService.ConvertFromHex(epromInformation.ReportLogoHash);
            // Exactly 16 bytes are copied to the slot just before the date; a converted hash
            // shorter than 16 bytes makes BlockCopy throw, which ends in the catch below.
            Buffer.BlockCopy(reportLogoHashBytes, 0, eprom, eprom.Length - epromInformationTotalLength, logoHashLength);

            // The channel's store result becomes the method's result, so a write the channel
            // reports as failed returns false.
            return storeChannelService.Store(eprom);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failure while reading eprom data.");
            throw;
        }
    }
}
