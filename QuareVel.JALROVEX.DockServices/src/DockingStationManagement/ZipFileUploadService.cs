/*
 * Uploads a byte image to the connected device as DS commands. A "U" command first announces total
 * size, chunk count and chunk size. Then one "D" command per chunk carries its index, its CRC16
 * and its bytes, taken from the chunk service that each upload reloads with the image. The chunk
 * loop runs with the channel switched to Bps2000000, restored in a finally block. A failed chunk
 * is re-sent until consecutive failures exceed the retransmission limit, and ProgressChanged
 * follows each acknowledged chunk; UploadAsync repeats these steps with cancellation.
 */
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.Internal;
using QuareVel.JALROVEX.DockServices.Model;
using QuareVel.JALROVEX.DockServices.Model.DsCommandManagement;
using QuareVel.JALROVEX.DockServices.Resources;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Crc.Contracts;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProgressReport.Contracts.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement;

internal class ZipFileUploadService : IUploadDockingStationZipFileService
{
    private readonly ILogger _logger;
    private readonly IExecuteDsCommandService _dsCommandExecutionService;
    private readonly IComputeCrc16ChecksumService _crcService;
    private readonly IProvideDataChunkService<byte> _dataChunkService;

    /// <summary>
    /// Gets the initialize ata upload command.
    /// </summary>
    /// <value>The initialize ata upload command.</value>
    private DsSendingCommand InitializeFileUploadCommand => new("U", '.', "Initializing upload of software.", 512, 15);

    /// <summary>
    /// Gets the ata upload command.
    /// </summary>
    /// <value>The data upload command.</value>
    private DsSendingCommand FileUploadCommand => new("D", '.', "Sending file...", 24 * 1024, 15);

    /// <summary>
    /// Initializes a new instance of the <see cref="ZipFileUploadService"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="dsCommandExecutionService">The ds command execution service.</param>
    /// <param name="dataChunkService">The data chunk service.</param>
    /// <param name="crcService">The CRC16 service.</param>
    /// <exception cref="System.ArgumentNullException">
    /// </exception>
    public ZipFileUploadService(
        ILogFactoryService logFactoryService,
        IExecuteDsCommandService dsCommandExecutionService,
        IComputeCrc16ChecksumService crcService,
        IProvideDataChunkService<byte> dataChunkService)
    {
        _ = logFactoryService ?? throw new ArgumentNullException(nameof(logFactoryService));
        _dsCommandExecutionService = dsCommandExecutionService ?? throw new ArgumentNullException(nameof(dsCommandExecutionService));
        _crcService = crcService ?? throw new ArgumentNullException(nameof(crcService));
        _dataChunkService = dataChunkService ?? throw new ArgumentNullException(nameof(dataChunkService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Occurs when [progress changed].
    /// </summary>
    public event EventHandler<PercentProgressInformationEventArgs>? ProgressChanged;

    /// <inheritdoc />
    public bool Upload(IAsagDeviceSynchronizationContext deviceSynchronizationContext, byte[] zipFileImage, string contentDescription)
    {
        // A missing channel throws instead of returning false, because this check sits outside the
        // try blocks.
        ICommunicationChannelService? communicationChannelService = deviceSynchronizationContext.CommunicationChannelService ?? throw new InvalidOperationException(nameof(deviceSynchronizationContext.CommunicationChannelService));
        // A blank description falls back to the resource default, used only in progress messages;
        // the log messages keep the caller's text.
        var uploadDescription = !string.IsNullOrWhiteSpace(contentDescription)
            ? contentDescription
            : DockResources.ZipFileUploadService_UploadFileDefaultMessage;

        try
        {
            DsSendingCommand initializeFileUploadCommand = InitializeFileUploadCommand;

            // The chunk size comes from the data command's package size, so the sizes announced
            // below match the chunks sent later.
            _dataChunkService.Load(zipFileImage, FileUploadCommand.PackageSizeBytes);

            // The announcement carries three Int32 parameters in this order: total size, chunk
            // count, chunk size.
            initializeFileUploadCommand.AddCommandParametersAsInt32(new[]
            {
                _dataChunkService.TotalSize,
                _dataChunkService.TotalChunks,
                _dataChunkService.ChunkSize
            });

            (DsCommandState commandState, byte[] _) = _dsCommandExecutionService.Execute(deviceSynchronizationContext, initializeFileUploadCommand);

            // If the device rejects the announcement, no chunk is sent and the channel speed is
            // never changed.
            if (commandState != DsCommandState.Successfully)
            {
                return false;
            }
        }
        catch (Exception ex) when (ex is not TaskCanceledException)
        {
            // The filter lets TaskCanceledException propagate; every other exception is logged and
            // reported as false.
            _logger.Error(ex, $"Failure while uploading file [{contentDescription}].");
            return false;
        }

        // The current speed is saved before switching so the finally block can put it back.
        CommunicationSpeedType savedSpeed = communicationChannelService.Speed;
        const CommunicationSpeedType hardCodedMaxSpeed = CommunicationSpeedType.Bps2000000;

        try
        {
            if (communicationChannelService.Speed != hardCodedMaxSpeed)
            {
                communicationChannelService.Speed = hardCodedMaxSpeed;
            }

            // currentChunk advances only on success, so a failed chunk is re-sent with the same
            // index; failedPackages counts consecutive failures and resets after each success.
            var currentChunk = 0;
            var failedPackages = 0;

            while (currentChunk < _dataChunkService.TotalChunks)
            {
                DsSendingCommand uploadDataPackageCommand = FileUploadCommand;

                ArraySegment<byte> arraySegment = _dataChunkService.GetArraySegment(currentChunk);
                // The CRC16 is computed over exactly the segment being sent, letting the device
                // check each chunk on its own.
                ushort crc16 = _crcService.GetChecksum(arraySegment);

                uploadDataPackageCommand.AddCommandParametersAsInt32(new[]
                {
                    currentChunk
                });
                uploadDataPackageCommand.AddCommandParametersAsUInt16(new[]
                {
                    crc16
                });
                // Parameter order for each chunk is index as Int32, CRC16 as UInt16, then the raw
                // chunk bytes.
                uploadDataPackageCommand.AddCommandParameterAsByteArray(arraySegment);

                (DsCommandState commandState, byte[] _) = _dsCommandExecutionService.Execute(deviceSynchronizationContext, uploadDataPackageCommand);

                if (commandState != DsCommandState.Successfully)
                {
                    failedPackages++;
                }
                else
                {
                    currentChunk++;
                    failedPackages = 0;

                    // Progress is reported only for acknowledged chunks; for 3 chunks the reports
                    // carry 1, 2 and 3 out of 3.
                    ProgressChanged?.Invoke(this, new PercentProgressInformationEventArgs($"{DockResources.ZipFileUploadService_UploadingPackageNoProgressMessage} {uploadDescription} ...", _dataChunkService.TotalChunks, currentChunk));
                }

                // If PackageRetransmissions is 2, a chunk may fail twice in a row and still be
                // retried; the third consecutive failure makes failedPackages 3 and ends the
                // upload with false.
                if (failedPackages > uploadDataPackageCommand.PackageRetransmissions)
                {
                    return false;
                }
            }

            // Reached only after every chunk has been acknowledged.
            return true;
        }
        catch (Exception ex) when (ex is not TaskCanceledException)
        {
            _logger.Error(ex, $"Failure while uploading file [{contentDescription}].");
            return false;
        }
        finally
        {
            // Restores only when the channel is still at the maximum and was slower before; if it
            // already ran at maximum, or its speed changed meanwhile, it is left as is.
            if (communicationChannelService.Speed == hardCodedMaxSpeed && savedSpeed != hardCodedMaxSpeed)
            {
                communicationChannelService.Speed = savedSpeed;
            }
        }
    }

    /// <inheritdoc />
    public async Task<bool> UploadAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, byte[] zipFileImage, string contentDescription, CancellationToken cancellationToken)
    {
        ICommunicationChannelService? communicationChannelService = deviceSynchronizationContext.CommunicationChannelService ?? throw new InvalidOperationException(nameof(deviceSynchronizationContext.CommunicationChannelService));
        var uploadDescription = !string.IsNullOrWhiteSpace(contentDescription)
            ? contentDescription
            : DockResources.ZipFileUploadService_UploadFileDefaultMessage;

        try
        {
            DsSendingCommand initializeFileUploadCommand = InitializeFileUploadCommand;

            _dataChunkService.Load(zipFileImage, FileUploadCommand.PackageSizeBytes);

            initializeFileUploadCommand.AddCommandParametersAsInt32(new[]
            {
                _dataChunkService.TotalSize,
                _dataChunkService.TotalChunks,
                _dataChunkService.ChunkSize
            });

            (DsCommandState commandState, byte[] _) = await _dsCommandExecutionService.ExecuteAsync(deviceSynchronizationContext, initializeFileUploadCommand, cancellationToken);
            // ThrowIfCancellationRequested throws OperationCanceledException, which the catch
            // filter does not exclude, so a cancellation seen here is logged and returned as
            // false, whereas a TaskCanceledException from ExecuteAsync propagates.
            cancellationToken.ThrowIfCancellationRequested();

            if (commandState != DsCommandState.Successfully)
            {
                return false;
            }
        }
        catch (Exception ex) when (ex is not TaskCanceledException)
        {
            _logger.Error(ex, $"Failure while uploading file [{contentDescription}].");
            return false;
        }

        // Same save-and-restore of the channel speed as in the synchronous upload.
        CommunicationSpeedType savedSpeed = communicationChannelService.Speed;
        const CommunicationSpeedType hardCodedMaxSpeed = CommunicationSpeedType.Bps2000000;

        try
        {
            if (communicationChannelService.Speed != hardCodedMaxSpeed)
            {
                communicationChannelService.Speed = hardCodedMaxSpeed;
            }

            var currentChunk = 0;
            var failedPackages = 0;

            while (currentChunk < _dataChunkService.TotalChunks)
            {
                DsSendingCommand uploadDataPackageCommand = FileUploadCommand;

                ArraySegment<byte> arraySegment = _dataChunkService.GetArraySegment(currentChunk);
                ushort crc16 = _crcService.GetChecksum(arraySegment);

                uploadDataPackageCommand.AddCommandParametersAsInt32(new[]
                {
                    currentChunk
                });
                uploadDataPackageCommand.AddCommandParametersAsUInt16(new[]
                {
                    crc16
                });
                uploadDataPackageCommand.AddCommandParameterAsByteArray(arraySegment);

                (DsCommandState commandState, byte[] _) = await _dsCommandExecutionService.ExecuteAsync(deviceSynchronizationContext, uploadDataPackageCommand, cancellationToken);
                // Cancellation is checked after each chunk's command returns; the finally block
                // still restores the speed when it stops the loop.
                cancellationToken.ThrowIfCancellationRequested();

                if (commandState != DsCommandState.Successfully)
                {
                    failedPackages++;
                }
                else
                {
                    currentChunk++;
                    failedPackages = 0;

                    ProgressChanged?.Invoke(this, new PercentProgressInformationEventArgs($"{DockResources.ZipFileUploadService_UploadingPackageNoProgressMessage} {uploadDescription} ...", _dataChunkService.TotalChunks, currentChunk));
                }

                if (failedPackages > uploadDataPackageCommand.PackageRetransmissions)
                {
                    return false;
                }
            }

            return true;
        }
        catch (Exception ex) when (ex is not TaskCanceledException)
        {
            _logger.Error(ex, $"Failure while uploading file [{contentDescription}].");
            return false;
        }
        finally
        {
            // Runs on success, failure and cancellation alike, so the speed is restored whichever
            // way the loop ends.
            if (communicationChannelService.Speed == hardCodedMaxSpeed && savedSpeed != hardCodedMaxSpeed)
            {
                communicationChannelService.Speed = savedSpeed;
            }
        }
    }
}
