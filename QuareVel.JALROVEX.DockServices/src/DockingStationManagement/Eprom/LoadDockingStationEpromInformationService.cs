/*
 * Reads the device's EPROM image through the synchronization context's channel and decodes its
 * last 20 bytes into a QDockEpromInformation. The final 4 bytes hold an Int32 whose decimal digits
 * are read as a yyyyMMdd date. The 16 bytes before them hold a logo hash, which the MD5 converter
 * turns into hex text. A channel without EPROM loading, a failed read or a too-short image yields
 * (false, null), and other exceptions are logged and rethrown.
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
using System.Globalization;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement.Eprom;

/// <summary>
/// This services loads eprom information from the conncted QDock.
/// </summary>
internal class LoadDockingStationEpromInformationService : ILoadQDockEpromInformationService
{
    private readonly ILogger _logger;
    private readonly IProvideMd5HashConverterService _md5HashConverterService;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoadDockingStationEpromInformationService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="md5HashConverterService">The MD5 hash converter service.</param>
    /// <exception cref="System.ArgumentNullException">
    /// logFactoryService
    /// or
    /// md5HashConverterService.
    /// </exception>
    public LoadDockingStationEpromInformationService(ILogFactoryService logFactoryService, IProvideMd5HashConverterService md5HashConverterService)
    {
        // The log factory is only needed to create the logger, so it is null-checked here and then
        // discarded rather than stored.
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        _md5HashConverterService = md5HashConverterService ?? throw new ArgumentNullException(nameof(md5HashConverterService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Loads the specified device synchronization context.
    /// </summary>
    /// <param name="deviceSynchronizationContext">The device synchronization context.</param>
    /// <returns>Eprom contents.</returns>
    /// <exception cref="System.Exception">Failure while reading eprom data.</exception>
    public (bool loaded, IQDockEpromInformation? epromInformation) Load(IAsagDeviceSynchronizationContext deviceSynchronizationContext)
    {
        // Only channels that also implement the EPROM-loading interface can be read; any other
        // channel is reported as not loaded rather than as an error.
        if (deviceSynchronizationContext.CommunicationChannelService is not ILoadCommunicationChannelEpromService loadChannelService)
        {
            return (false, null);
        }

        const int systemVersionDateLength = 4;
        const int logoHashLength = 16;
        // Both fields sit at the very end of the image: for a 64-byte image the hash occupies
        // bytes 44 to 59 and the date bytes 60 to 63.
        const int epromInformationTotalLength = systemVersionDateLength + logoHashLength;

        try
        {
            (bool succesfull, byte[]? eprom) = loadChannelService.Load();

            if (!succesfull)
            {
                return (false, null);
            }

            // An image shorter than 20 bytes would make the offsets below negative, so it is
            // logged and rejected instead.
            if (eprom.Length < epromInformationTotalLength)
            {
                _logger.Info($"EPROM of connected device \"{deviceSynchronizationContext.DeviceConnectionString}\" doesn't have the required size of {epromInformationTotalLength} bytes.");
                return (false, null);
            }

            var systemVersionDateBytes = new byte[systemVersionDateLength];
            Buffer.BlockCopy(eprom, eprom.Length - systemVersionDateLength, systemVersionDateBytes, 0, systemVersionDateLength);

            // BitConverter reads the 4 bytes in the machine's byte order, and the integer is
            // formatted as decimal text so its digits can be matched against the yyyyMMdd pattern.
            var systemVersionDateAsString = $"{BitConverter.ToInt32(systemVersionDateBytes, 0)}";
            DateTime systemVersionDate;

            try
            {
                systemVersionDate = DateTime.ParseExact(systemVersionDateAsString, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // Any integer whose decimal text is not a valid eight-digit date becomes
                // DateTime.MinValue, so a bad date does not fail the whole load.
                systemVersionDate = DateTime.MinValue;
            }

            var reportLogoHashBytes = new byte[logoHashLength];
            // The copy starts 20 bytes from the end, so the hash ends exactly where the date bytes
            // begin.
            Buffer.BlockCopy(eprom, eprom.Length - epromInformationTotalLength, reportLogoHashBytes, 0, logoHashLength);

            var reportLogoHash = _md5HashConverterService.ConvertToHex(reportLogoHashBytes);

            QDockEpromInformation epromInformation = new()
            {
                SystemVersionDate = systemVersionDate,
                ReportLogoHash = reportLogoHash
            };

            return (true, epromInformation);
        }
        catch (Exception ex)
        {
            // Exceptions are logged and rethrown, so callers see unexpected read failures as
            // exceptions, not as a false result.
            _logger.Error(ex, "Failure while reading eprom data.");
            throw;
        }
    }
}
