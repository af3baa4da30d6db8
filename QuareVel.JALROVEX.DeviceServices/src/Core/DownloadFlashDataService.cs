/*
 * Reads a device's whole flash contents over a channel and returns a success flag with the bytes.
 * Settings are loaded on each call and decide whether a compressed image is requested first; when
 * that command is Performed, its payload is zlib-decompressed. If compression is off, or the
 * compressed command ends as Failed, the uncompressed command is sent instead. The result may then
 * be written to a dump file named from device fields. Success is taken from whichever command ran
 * last.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.Diagnostic;
using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.JALROVEX.DeviceServices.Core;

internal class DownloadFlashDataService : IDownloadFlashDataService
{
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings> _loadDeviceSynchronizationSettingsService;
    private readonly IDumpFlashDataService _flashDataDumpService;
    private readonly IProvideZLibDecompressionService _zlibDecompressionService;

    public DownloadFlashDataService(IDeviceCommandExecutionService deviceCommandExecutionService,
        ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService,
        IProvideZLibDecompressionService zlibDecompressionService,
        IDumpFlashDataService flashDataDumpService)
    {
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _loadDeviceSynchronizationSettingsService = loadDeviceSynchronizationSettingsService ?? throw new ArgumentNullException(nameof(loadDeviceSynchronizationSettingsService));
        _zlibDecompressionService = zlibDecompressionService ?? throw new ArgumentNullException(nameof(zlibDecompressionService));
        _flashDataDumpService = flashDataDumpService ?? throw new ArgumentNullException(nameof(flashDataDumpService));
    }

    public async Task<(bool, byte[])> TryDownloadAsync(ICommunicationChannelService communicationChannelService, AsagDevice asagDevice, CancellationToken cancellationToken)
    {
        // Fixed suffix that ends every dump name.
        const string flashDataContext = "data";

        if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));
        if (asagDevice is null) throw new ArgumentNullException(nameof(asagDevice));

        // Stays null if only the compressed path ran and its command neither performed nor failed,
        // so callers can get (false, null).
        byte[]? result = null;
        _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

        var synchronizationSettings = _loadDeviceSynchronizationSettingsService.Load();

        // download device data in compressed form
        DeviceCommand? getFlashCommand = null;
        if (synchronizationSettings.UseCompression)
        {
            getFlashCommand = DeviceCommands.GetInstrumentFlashCompressed;
            // Allows up to 2 package retransmissions; both acknowledge timeouts are raised to
            // 10000 ms so the device has time to compress.
            getFlashCommand.MaximumNumberOfPackageRetransmissions = 2;
            getFlashCommand.FirstAcknowledgeTimeout = 10000;// give instrument more time to compress data
            getFlashCommand.LastAcknowledgeTimeout = 10000;// give instrument more time to compress data
            // Payload encryption follows the device's own flag, and the uncompressed path below
            // sets it the same way.
            getFlashCommand.IsPayLoadEncrypted = asagDevice.IsEncryptionEnabled;

            await _deviceCommandExecutionService.ExecuteAsync(getFlashCommand, cancellationToken);

            if (getFlashCommand.ExecutionState == DeviceCommandState.Performed)
            {
                var receivedData = getFlashCommand.ReceivedPayloadData.ToArray();
                // Decompression runs only on Performed; nothing in this method catches its
                // exceptions, so they reach the caller.
                result = await _zlibDecompressionService.UncompressAsync(receivedData, cancellationToken);
            }
        }

        // check if compressed data has been received successfully
        // or if compression failed
        // or if compression is not selected in instrument settings
        if (!synchronizationSettings.UseCompression || (getFlashCommand?.ExecutionState == DeviceCommandState.Failed))
        {
            // download device data in uncompressed form
            getFlashCommand = DeviceCommands.GetInstrumentFlash;
            // Reached when compression is off or the compressed command ended exactly as Failed;
            // any other non-Performed state skips this fallback and keeps the null result.
            getFlashCommand.MaximumNumberOfPackageRetransmissions = 2;
            getFlashCommand.IsPayLoadEncrypted = asagDevice.IsEncryptionEnabled;

            await _deviceCommandExecutionService.ExecuteAsync(getFlashCommand, cancellationToken);
            // The payload is copied whatever the execution state, so result can be non-null while
            // ok ends up false.
            result = getFlashCommand.ReceivedPayloadData.ToArray();
        }

        // dump flash to file, if necessary
        if (synchronizationSettings.DumpFullDeviceFlashData && (result != null))
        {
            // The battery value is padded to three digits; for example, type T, battery 7 and
            // serial S give "-T-007-S-data". A dump is written whenever result is non-null,
            // including after a download that did not perform.
            var dumpName = $"-{asagDevice.DeviceType}-{asagDevice.BatteryLoadInPercent:000}-{asagDevice.Serial}-{flashDataContext}";
            _flashDataDumpService.Dump(result, dumpName);
        }

        // Uses the fallback command's state if it ran, otherwise the compressed command's state; a
        // non-null result therefore does not by itself mean success.
        var ok = getFlashCommand?.ExecutionState == DeviceCommandState.Performed;
        return (ok, result);
    }
}
