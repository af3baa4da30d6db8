/*
 * Uploads a bridge software image to a docking station as a series of fixed-size chunks, in a
 * blocking form and in a cancellable asynchronous form. Both forms first load the image into the
 * injected chunk service and send an initialization command giving the total size, chunk count and
 * chunk size. They then send each chunk with its index and CRC-8 checksum, resending a chunk until
 * it succeeds or its retry budget runs out. ProgressChanged is raised after every accepted chunk,
 * and failures are logged and returned as false rather than thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.Internal;
using QuareVel.JALROVEX.DockServices.Model;
using QuareVel.JALROVEX.DockServices.Model.DsCommandManagement;
using QuareVel.JALROVEX.DockServices.Resources;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Crc.Contracts;
using QuareVel.ProgressReport.Contracts.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement;

internal class BridgeWareUploadService : IUploadBridgeWareService
{
    #region Components
    private readonly ILogger _logger;
    private readonly IExecuteDsCommandService _dsCommandExecutionService;
    private readonly IComputeCrc8CheckSumService _crc8Service;
    /// <summary>
    /// Holds the image between the initialization phase and the sending phase, and both phases of
    /// an upload read counts and chunks from it. Load overwrites that state, so one instance serves
    /// one upload at a time.
    /// </summary>
    private readonly IProvideDataChunkService<byte> _dataChunkService;
    #endregion

    #region Construction
    public BridgeWareUploadService(ILogFactoryService logFactoryService,
        IExecuteDsCommandService dsCommandExecutionService,
        IComputeCrc8CheckSumService crc8Service,
        IProvideDataChunkService<byte> dataChunkService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _dsCommandExecutionService = dsCommandExecutionService ?? throw new ArgumentNullException(nameof(dsCommandExecutionService));
        _crc8Service = crc8Service ?? throw new ArgumentNullException(nameof(crc8Service));
        _dataChunkService = dataChunkService ?? throw new ArgumentNullException(nameof(dataChunkService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }
    #endregion
    #region Properties

    /// <summary>
    /// Each access builds a new command, so parameters added to one command never carry over into
    /// the next. The chunk size used by Load comes from PackageSizeBytes, which is 512 by default.
    /// </summary>
    private DsSendingCommand InitializeBridgeWareUploadCommand => new DsSendingCommand("u", '.', "Initializing upload of bridge software.");
    
    private DsSendingCommand SendBridgeWareDataPackageCommand => new DsSendingCommand("d", '.', "Sending bridge software package.");

    #endregion
    #region Implementation of IUploadBridgeWareService

    /// <summary>
    ///     Occurs, when the service has made any progress.
    /// </summary>
    public event EventHandler<PercentProgressInformationEventArgs> ProgressChanged;

    public bool Upload(IAsagDeviceSynchronizationContext deviceSynchronizationContext, int bridgeWareVersion, byte[] bridgeWareImage)
    {
        try
        {
            #region AdjustPackageSize

            var dsCommand = InitializeBridgeWareUploadCommand;
            // Take a 1300-byte image with 512-byte chunks: Load gives TotalChunks = ceil(1300/512)
            // = 3, and the init command carries 1300, 3 and 512 as Int32 values.
            _dataChunkService.Load(bridgeWareImage, dsCommand.PackageSizeBytes);
            dsCommand.AddCommandParametersAsInt32(_dataChunkService.TotalSize, _dataChunkService.TotalChunks, _dataChunkService.ChunkSize);

            var result = _dsCommandExecutionService.Execute(deviceSynchronizationContext, dsCommand);
            if (result.Result != DsCommandState.Successfully)
            {
                return false;
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while uploading bridgeware.");
            return false;
        }

        #endregion

        #region SendPackages

        try
        {
            var currentChunkNo = 0;
            // failedChunks counts consecutive failures of the current chunk only and is reset on
            // every success. With the default of 15 retransmissions, a chunk is given up on at its
            // 16th failure, when the count first exceeds 15.
            var failedChunks = 0;

            while (currentChunkNo < _dataChunkService.TotalChunks)
            {
                var uploadDataPackageCommand = SendBridgeWareDataPackageCommand;
                // The blocking path sends each chunk as a span of its real length. For a 1300-byte
                // image, the last chunk here is 276 bytes.
                var chunk = _dataChunkService.GetSpan(currentChunkNo);
                var chunkChecksum = _crc8Service.GetChecksum(chunk);

                uploadDataPackageCommand.AddCommandParametersAsInt32(currentChunkNo);
                uploadDataPackageCommand.AddCommandParametersAsByte(chunkChecksum);
                uploadDataPackageCommand.AddCommandParameterAsByteSpan(chunk);

                var result = _dsCommandExecutionService.Execute(deviceSynchronizationContext, uploadDataPackageCommand);
                if (result.Result != DsCommandState.Successfully)
                {
                    failedChunks++;
                }
                else
                {
                    // The index advances only on success, so a failed chunk is rebuilt and resent
                    // with the same index and checksum on the next pass.
                    currentChunkNo++;

                    // Progress carries the total and completed chunk counts, for example 2 of 3
                    // after the second accepted chunk.
                    ProgressChanged?.Invoke(this, new PercentProgressInformationEventArgs(DockResources.BridgeWareUploadService_Progress_UploadingBridgeWare, _dataChunkService.TotalChunks, currentChunkNo));
                    failedChunks = 0;
                }

                if (failedChunks > uploadDataPackageCommand.PackageRetransmissions)
                {
                    return false;
                }
            }
            return true;
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while uploading bridgeware packages.");
            return false;
        }
       

        #endregion
    }

    public async Task<bool> UploadAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, int bridgeWareVersion, byte[] bridgeWareImage, CancellationToken cancellationToken)
    {
        try
        {
            #region AdjustPackageSize

            var dsCommand = InitializeBridgeWareUploadCommand;
            _dataChunkService.Load(bridgeWareImage, dsCommand.PackageSizeBytes);
            dsCommand.AddCommandParametersAsInt32(_dataChunkService.TotalSize, _dataChunkService.TotalChunks, _dataChunkService.ChunkSize);
            var result = await _dsCommandExecutionService.ExecuteAsync(deviceSynchronizationContext, dsCommand, cancellationToken);
            // Checked after each await so that a cancellation ends the upload. The resulting
            // OperationCanceledException is caught below, logged and returned as false.
            cancellationToken.ThrowIfCancellationRequested();
            if (result.Result != DsCommandState.Successfully)
            {
                return false;
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while uploading bridgeware.");
            return false;
        }
        #endregion

        #region SendPackages

        try
        {
            var currentChunkNo = 0;
            var failedChunks = 0;

            while (currentChunkNo < _dataChunkService.TotalChunks)
            {
                var uploadDataPackageCommand = SendBridgeWareDataPackageCommand;
                // The asynchronous path takes an ArraySegment that the chunk service pads to the
                // full chunk size. For a 1300-byte image, the last chunk goes out as 512 bytes
                // with zeroes after the first 276, and its checksum covers the padding too.
                var chunkArray = _dataChunkService.GetArraySegment(currentChunkNo);
                var chunkChecksum = _crc8Service.GetChecksum(chunkArray);
                
                uploadDataPackageCommand.AddCommandParametersAsInt32(currentChunkNo);
                uploadDataPackageCommand.AddCommandParametersAsByte(chunkChecksum);
                uploadDataPackageCommand.AddCommandParameterAsByteArray(chunkArray);

                var result = await _dsCommandExecutionService.ExecuteAsync(deviceSynchronizationContext, uploadDataPackageCommand, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                if (result.Result != DsCommandState.Successfully)
                {
                    failedChunks++;
                }
                else
                {
                    failedChunks = 0;
                    currentChunkNo++;
                    ProgressChanged?.Invoke(this, new PercentProgressInformationEventArgs(DockResources.BridgeWareUploadService_Progress_UploadingBridgeWare, _dataChunkService.TotalChunks, currentChunkNo));
                }

                if (failedChunks > uploadDataPackageCommand.PackageRetransmissions)
                {
                    return false;
                }
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while uploading bridgeware packages.");
            return false;
        }
        return true;
        #endregion
    }
    #endregion
}
