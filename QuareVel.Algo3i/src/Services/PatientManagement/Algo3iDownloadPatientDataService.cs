/*
 * Downloads patient data from a device over a communication channel in two listening phases: first
 * a short bracketed header, then a stream of fixed-size records. It turns the collected bytes into
 * a post-processed data exchange result set. DownloadPatientDataAsync runs the header phase, then
 * the data phase, then deserialization and post-processing, and returns a false result as soon as
 * a phase fails. Each phase subscribes a local handler to the channel's data event, arms watchdog
 * timers whose callbacks complete a TaskCompletionSource, and awaits that task; the handler writes
 * ack or nack replies and also completes the task. Progress and failures go to one message
 * container shared by all steps.
 */
using System.Diagnostics;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Algo3i.Extensions;
using QuareVel.Algo3i.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.Timer.Contracts.Services;

namespace QuareVel.Algo3i.Services.PatientManagement;

/// <summary>
/// Holds only injected collaborators in fields; all per-download state, such as buffers, timers and
/// completion sources, lives in locals of each call and is captured by the phase handlers.
/// </summary>
internal class Algo3iDownloadPatientDataService : IAlgo3IDownloadPatientDataService
{
    #region Fields

    private readonly ILogger                                              _logger;
    private readonly IAlgo3IDeserializeDeviceRawDataService               _algoDeserializeDeviceRawDataService;
    private readonly IAlgo3IPostProcessDownloadedDataService              _algoPostProcessDownloadedDataService;
    private readonly IMessagingContainerManagerService                    _messagingContainerManager;
    private readonly ILoadConfigurationService<Algo3IConfigurationSetting> _algoConfigurationService;
    /// <summary>
    /// Creates the watchdog timers that bound how long each phase waits for the device; their
    /// callbacks end a phase with a failure result.
    /// </summary>
    private readonly IWatchdogFactoryService                              _watchdogFactoryService;
    /// <summary>
    /// Supplies the result set that post-processing fills and that the public method returns on
    /// success.
    /// </summary>
    private readonly ICreateDataExchangeResultSetService                  _createDataExchangeResultSetService;

    #endregion

    #region Constructors

    public Algo3iDownloadPatientDataService(
        ILogFactoryService                                                      logFactoryService,
        IAlgo3IDeserializeDeviceRawDataService                                 algoDeserializeDeviceRawDataService,
        IAlgo3IPostProcessDownloadedDataService                                algoPostProcessDownloadedDataService,
        IMessagingContainerManagerService                                      messagingContainerManager,
        ILoadConfigurationService<Algo3IConfigurationSetting>                  algoConfigurationService,
        IWatchdogFactoryService                                                watchdogFactoryService,
        ICreateDataExchangeResultSetService                                    createDataExchangeResultSetService
    )
    {
        // The log factory is only checked and used to create the logger below; it is not kept in a
        // field.
        ArgumentNullException.ThrowIfNull(logFactoryService);
        _algoDeserializeDeviceRawDataService = algoDeserializeDeviceRawDataService
            ?? throw new ArgumentNullException(nameof(algoDeserializeDeviceRawDataService));
        _algoPostProcessDownloadedDataService = algoPostProcessDownloadedDataService
            ?? throw new ArgumentNullException(nameof(algoPostProcessDownloadedDataService));
        _messagingContainerManager = messagingContainerManager
            ?? throw new ArgumentNullException(nameof(messagingContainerManager));
        _algoConfigurationService = algoConfigurationService
            ?? throw new ArgumentNullException(nameof(algoConfigurationService));
        _watchdogFactoryService = watchdogFactoryService
            ?? throw new ArgumentNullException(nameof(watchdogFactoryService));
        _createDataExchangeResultSetService = createDataExchangeResultSetService
            ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));
        _logger                              = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns a success flag, the post-processed result set and the raw record bytes. A phase
    /// failure or a caught exception gives (false, null, null). Cancellation is not caught and
    /// reaches the caller as an OperationCanceledException.
    /// </summary>
    public async Task<(bool, IDataExchangeResultSet, byte[])> DownloadPatientDataAsync(
        ICommunicationChannelService communicationChannelService,
        Guid                         messagingSourceId,
        CancellationToken            cancellationToken
    )
    {
        // Declared outside the try so the final return after it can hand back the raw bytes.
        byte[] receivedData;
        if (communicationChannelService == null)
        {
            throw new ArgumentNullException(nameof(communicationChannelService));
        }

        var configurationSetting = _algoConfigurationService.Load();

        var messageContainer = _messagingContainerManager
            .CreateMessageContainer<Algo3IDeviceDataSynchronizationCategory>(messagingSourceId);

        // Created before any download so post-processing can add into it. It is returned even when
        // no data arrived; for example, a device whose first data chunk is a terminator yields
        // true, this set as created, and an empty byte array.
        var postProcessedDataExchangeResultSet = _createDataExchangeResultSetService.Create();

        try
        {
            // The header phase must succeed before data listening starts. Each phase subscribes
            // and removes its own handler, so the header handler is gone before record chunks are
            // read.
            var (headerDownloadSuccess, protocol, format) = await StartListeningOnA3iDataHeaderAsync(
                configurationSetting,
                communicationChannelService,
                messageContainer,
                cancellationToken);

            if (!headerDownloadSuccess)
            {
                return (false, null, null);
            }

            var (dataDownloadSuccess, _receivedData) = await StartListeningOnA3iDataAsync(
                configurationSetting,
                communicationChannelService,
                messageContainer,
                cancellationToken);
            receivedData = _receivedData;

            if (!dataDownloadSuccess)
            {
                return (false, null, null);
            }

            IDataExchangeResultSet dataExchangeResultSet = null;

            // A null or empty buffer skips deserialization, which leaves dataExchangeResultSet
            // null and so skips post-processing as well.
            if (receivedData?.Any() == true)
            {
                // Runs on the thread pool; the token only keeps the work from starting if it is
                // already canceled, it does not stop a running deserialization.
                dataExchangeResultSet = await Task.Run(() =>
                {
                    return _algoDeserializeDeviceRawDataService.Deserialize(receivedData);
                }, cancellationToken);
            }

            if (dataExchangeResultSet != null)
            {
                await Task.Run(() =>
                {
                    // Writes its results into the set created at the start, which is what the
                    // caller receives.
                    _algoPostProcessDownloadedDataService.Process<Algo3IDeviceDataSynchronizationCategory>(
                        dataExchangeResultSet,
                        postProcessedDataExchangeResultSet,
                        messageContainer);
                }, cancellationToken);
            }
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            // The exception filter lets cancellation escape, while any other failure, including
            // one from deserialization or post-processing, is logged and reported as a plain false
            // result.
            _logger.Error(e, "Failure while download device data from device.");
            return (false, null, null);
        }

        return (true, postProcessedDataExchangeResultSet, receivedData);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Waits for a five-byte header, acknowledges it, and returns the protocol text and data
    /// format. The layout the handler checks is '[' at index 0, two protocol bytes at 1 and 2, ']'
    /// at 3 and a format character at 4.
    /// </summary>
    private async Task<(bool, string, DataFormat?)> StartListeningOnA3iDataHeaderAsync(
        Algo3IConfigurationSetting                                           configurationSetting,
        ICommunicationChannelService                                         communicationChannelService,
        IMessagingService<Algo3IDeviceDataSynchronizationCategory>            messageContainer,
        CancellationToken                                                    cancellationToken
    )
    {
        // Accumulates every chunk received in this phase; the handler reads its count to decide
        // when to reply.
        var receivedData            = new List<byte>();
        // Completed by whichever comes first: a watchdog callback, the handler or cancellation.
        // The TrySet calls make any later completion attempt a no-op.
        var tcs                     = new TaskCompletionSource<HeaderTransmissionResult>();
        // Armed at subscription and stopped by the first chunk, so it fires only when the device
        // sends nothing within DeviceTransmissionStartTimeoutInMs.
        var deviceStartTimeoutTimer = _watchdogFactoryService.Create(
            configurationSetting.DeviceTransmissionStartTimeoutInMs,
            () =>
            {
                _logger.Debug($"[Algo3iPatientDownload] Header data start download receive timed out");
                tcs.TrySetResult(HeaderTransmissionResult.DeviceTransmissionNotStarted);
            },
            false,
            false);
        // Armed by the first chunk and restarted by each later one. It fires when the gap between
        // chunks exceeds DataReceiveHandlerTimeoutInMs, which also ends a header whose byte count
        // the handler's switch does not match.
        var dataReceiveTimeoutTimer = _watchdogFactoryService.Create(
            configurationSetting.DataReceiveHandlerTimeoutInMs,
            () =>
            {
                _logger.Debug($"[Algo3iPatientDownload] Header data download receive timed out");
                tcs.TrySetResult(HeaderTransmissionResult.DeviceTransmissionFail);
            },
            false,
            false);

        _logger.Debug($"[Algo3iPatientDownload] Starting header data download");
        HeaderTransmissionResult result;
        try
        {
            communicationChannelService.ChannelDataReceivedEventHandler += ProcessDataReceivedEventHandler;
            deviceStartTimeoutTimer.Activate();

            // Cancellation completes the task as canceled so the await throws; the registration is
            // disposed as soon as the await ends.
            using (cancellationToken.Register(() =>
                   {
                       _logger.Debug($"[Algo3iPatientDownload] Header data download receive canceled");
                       tcs.TrySetCanceled();
                   }))
            {
                result = await tcs.Task;
            }
        }
        finally
        {
            // Runs whether the phase ended normally or by cancellation, so later chunks no longer
            // reach this handler and neither timer stays armed.
            communicationChannelService.ChannelDataReceivedEventHandler -= ProcessDataReceivedEventHandler;
            deviceStartTimeoutTimer.DeActivate();
            dataReceiveTimeoutTimer.DeActivate();
        }

        _logger.Debug($"[Algo3iPatientDownload] Finished header data download");
        switch (result)
        {
            case HeaderTransmissionResult.DeviceTransmissionFail:
                messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.DatadownloadFailed,
                                     StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_HeaderDownloadCommunicationFailed
                                    );
                break;

            case HeaderTransmissionResult.DeviceTransmissionNotStarted:
                // A separate category lets a device that never started sending be told apart from
                // one that broke off mid-header.
                messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.HeaderDownloadFailedDeviceTransmissionNotStarted,
                                     StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_ExportNotStartedOnDevice
                                    );
                break;

            case HeaderTransmissionResult.Success:
                // Success is only set once the buffer holds five bytes, and this guard keeps the
                // indexing below in range regardless.
                if (receivedData.Count < 5)
                {
                    messageContainer.Add(
                        Algo3IDeviceDataSynchronizationCategory.DatadownloadFailed,
                        StringResources
                            .Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_UnexpectedHeaderLength);
                    return (false, null, null);
                }

                // Bytes 1 and 2 become the protocol text, one char per byte; for example, header
                // bytes '[', 'A', 'B', ']', 'C' give protocol "AB".
                var protocol = new string(receivedData.GetRange(1, 2).Select(b => (char)b).ToArray());

                messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.HeaderDownloadInfo,
                                     string.Format(
                                         StringResources
                                             .Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedProtocolInHeaderSuccessfully,
                                         protocol)
                                    );

                DataFormat? dataFormat = default;

                // Byte 4 maps 'C' to Tab and 'E' to FixedWidth; any other character leaves
                // dataFormat null.
                var formatChar = (char)receivedData.ElementAtOrDefault(4);
                switch (formatChar)
                {
                    case 'C':
                        dataFormat = DataFormat.Tab;
                        break;

                    case 'E':
                        dataFormat = DataFormat.FixedWidth;
                        break;
                }

                if (dataFormat.HasValue)
                {
                    messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.HeaderDownloadInfo,
                                         string.Format(
                                             StringResources
                                                 .Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedDataFormatInHeaderSuccessfully,
                                             dataFormat)
                                        );
                }
                else
                {
                    // In this branch the header is still reported as successful, and the method
                    // returns a null format.
                    messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.HeaderDownloadInfo,
                                         string.Format(
                                             StringResources
                                                 .Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedDataFormatInHeaderNotValid,
                                             formatChar)
                                        );
                }

                messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.HeaderDownloadSuccess,
                    StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedHeaderSuccessfully
                );

                return (true, protocol, dataFormat);
        }

        // Reached only for the two failure results, whose messages were posted in the switch
        // above.
        _logger.Debug($"[Algo3iPatientDownload] Finished header data reception with error");
        return (false, null, null);

        // Runs for each channel chunk as an async void local function. Exceptions from the writes
        // are therefore caught here and turned into task results, since an escaped exception would
        // not reach the awaiting method.
        async void ProcessDataReceivedEventHandler(
            object                    sender,
            ChannelDataReceivedEventArgs e
        )
        {
            // The first chunk hands over from the start timeout to the gap timeout; later chunks
            // only restart the gap timeout. This happens before the cancellation check, so the
            // timers still move on a canceled download.
            if (deviceStartTimeoutTimer.IsRunning)
            {
                deviceStartTimeoutTimer.DeActivate();
                dataReceiveTimeoutTimer.Activate();
            }
            else
            {
                dataReceiveTimeoutTimer.Restart();
            }

            // After cancellation the chunk is dropped and no reply is written; completion of the
            // task is left to the token registration.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            if (e != null)
            {
                receivedData.AddRange(e.RawData);
            }

            try
            {
            // Decisions happen only at exact counts 4 and 5, so a chunk carrying several header
            // bytes can skip a check. For example, five bytes in one chunk go straight to the
            // format test without the bracket test.
            switch (receivedData.Count)
            {
                // Four bytes framed by '[' and ']' get an ack, and the phase keeps waiting for the
                // format byte.
                case 4 when receivedData[0] == '[' && receivedData[^1] == ']':
                    await communicationChannelService.WriteAsync(Algo3IConstants.AckSignal, cancellationToken);
                    break;

                // A bad frame gets a nack and ends the phase as a communication failure.
                case 4 when receivedData[0] != '[' || receivedData[^1] != ']':
                    await communicationChannelService.WriteAsync(Algo3IConstants.NackSignal, cancellationToken);
                    tcs.TrySetResult(HeaderTransmissionResult.DeviceTransmissionFail);
                    break;

                // A known format character completes the header. The ack is awaited before the
                // result is set, so the data phase starts only after the reply was written.
                case 5 when receivedData[4] == 'E' ||
                            receivedData[4] == 'C':

                    await communicationChannelService.WriteAsync(Algo3IConstants.AckSignal, cancellationToken);
                    tcs.TrySetResult(HeaderTransmissionResult.Success);
                    break;

                case 5 when receivedData[4] != 'E' &&
                            receivedData[4] != 'C':

                    await communicationChannelService.WriteAsync(Algo3IConstants.NackSignal, cancellationToken);
                    tcs.TrySetResult(HeaderTransmissionResult.DeviceTransmissionFail);
                    break;
            }
            }
            catch (OperationCanceledException)
            {
                // A write canceled by the token ends the phase as canceled rather than failed.
                tcs.TrySetCanceled();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "[Algo3iPatientDownload] Header reply could not be written");
                // Any other write error counts as a communication failure of the header.
                tcs.TrySetResult(HeaderTransmissionResult.DeviceTransmissionFail);
            }
        }
    }

    /// <summary>
    /// Collects fixed-size raw records until a chunk that starts with a zero byte arrives on a
    /// record boundary. It checks the CRC of each completed record and replies ack or nack per
    /// record, then returns all stored record bytes on success.
    /// </summary>
    private async Task<(bool, byte[])> StartListeningOnA3iDataAsync(
        Algo3IConfigurationSetting                                           configurationSetting,
        ICommunicationChannelService                                          communicationChannelService,
        IMessagingService<Algo3IDeviceDataSynchronizationCategory>            messageContainer,
        CancellationToken                                                    cancellationToken
    )
    {
        // Sum of the waits before each chunk, used for the average speed. Handler processing time
        // is left out because the stopwatch is stopped while a chunk is handled.
        var totalTransmissionSeconds = 0.0;
        var stopWatch                = new Stopwatch();
        var receivedData             = new List<byte>();
        var tcs                      = new TaskCompletionSource<DataTransmissionResult>();
        // Armed at subscription with no separate start timeout, and restarted by each chunk.
        var dataReceiveTimeoutTimer = _watchdogFactoryService.Create(
            configurationSetting.DataReceiveHandlerTimeoutInMs,
            () =>
            {
                _logger.Debug($"[Algo3iPatientDownload] Data download receive timed out");
                tcs.TrySetResult(DataTransmissionResult.DeviceTransmissionFail);
            },
            false,
            false
        );
        // Counts completed records, including one that fails its CRC; the success message reports
        // it.
        var receivedRecords = 0;

        messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.StartDataDownload,
                             StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_StartingDataDownload);

        _logger.Debug($"[Algo3iPatientDownload] Starting data download");
        DataTransmissionResult result;
        try
        {
            communicationChannelService.ChannelDataReceivedEventHandler += ProcessDataReceivedEventHandler;
            dataReceiveTimeoutTimer.Activate();
            stopWatch.Start();

            using (cancellationToken.Register(() =>
                   {
                       _logger.Debug($"[Algo3iPatientDownload] Data download receive canceled");
                       tcs.TrySetCanceled();
                   }))
            {
                result = await tcs.Task;
            }
        }
        finally
        {
            communicationChannelService.ChannelDataReceivedEventHandler -= ProcessDataReceivedEventHandler;
            dataReceiveTimeoutTimer.DeActivate();
        }

        _logger.Debug($"[Algo3iPatientDownload] Finished data download");
        switch (result)
        {
            case DataTransmissionResult.CrcFailed:
                messageContainer.Add(
                    Algo3IDeviceDataSynchronizationCategory.DatadownloadFailed,
                    StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_DataDownloadCrcFailed);
                break;

            case DataTransmissionResult.DeviceTransmissionFail:
                messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.DatadownloadFailed,
                                     StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_DataDownloadCommunicationFailed
                                    );
                break;

            case DataTransmissionResult.Success:
                // Average kB/s over all waits, rounded to two decimals; for example, 10240 bytes
                // over 2.0 s of waits gives 10240 / 2.0 / 1024 = 5.00.
                var downloadSpeed = Math.Round(receivedData.Count / totalTransmissionSeconds / 1024, 2);
                messageContainer.Add(Algo3IDeviceDataSynchronizationCategory.CompletedDataDownload,
                                     string.Format(StringResources
                                                       .Algo3IDeviceDataSynchronizationCategory_DatadownloadInfo_ReceivedDataSuccessfully,
                                                   receivedRecords, downloadSpeed
                                                  ));

                var message =
                    $"[Algo3iPatientDownload] Finished data reception successfully and downloaded total of {receivedData.Count} bytes with average download speed {downloadSpeed} kB/s";
                _logger.Debug(message);
                // The terminator chunk is never appended and success requires a record boundary,
                // so the array holds whole records only.
                return (true, receivedData.ToArray());
        }

        _logger.Debug($"[Algo3iPatientDownload] Finished data reception with error");
        return (false, null);

        async void ProcessDataReceivedEventHandler(
            object                    sender,
            ChannelDataReceivedEventArgs e
        )
        {
            // Stopping here and restarting at the end of the handler makes Elapsed the wait before
            // this chunk. For example, 2048 bytes after 0.5 s log 2048 / 0.5 / 1024 = 4.00 kB/s.
            dataReceiveTimeoutTimer.Restart();
            stopWatch.Stop();
            totalTransmissionSeconds += stopWatch.Elapsed.TotalSeconds;

            // A canceled download returns before the chunk is stored and before the stopwatch is
            // started again.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            var downloadSpeed = Math.Round(e.RawData.Length / stopWatch.Elapsed.TotalSeconds / 1024, 2);
            _logger.Debug(
                $"[Algo3iPatientDownload] Received {e.RawData.Length} bytes with download speed of {downloadSpeed} kB/s");

            // A zero first byte ends the download only when the buffer sits on a record boundary,
            // including an empty buffer, so a zero byte that continues a partial record is kept as
            // data.
            var isRecordBufferCompleted = receivedData.Count % Algo3IConstants.DeviceRawDataRecordSize == 0;
            if (isRecordBufferCompleted && e.RawData[0] == 0)
            {
                _logger.Debug("[Algo3iPatientDownload] Terminating data receive handler");
                tcs.TrySetResult(DataTransmissionResult.Success);
                return;
            }

            receivedData.AddRange(e.RawData);

            // The CRC check runs only when this chunk ends exactly on a record boundary, and it
            // always checks the last record in the buffer.
            isRecordBufferCompleted = receivedData.Count % Algo3IConstants.DeviceRawDataRecordSize == 0;
            if (isRecordBufferCompleted)
            {
                receivedRecords++;
                var crcCheckOk = CheckCrc(receivedData);
                try
                {
                // The reply is written before any result is set, so the device receives its nack
                // even when a bad CRC ends the phase.
                await communicationChannelService.WriteAsync(crcCheckOk
                                                                 ? Algo3IConstants.AckSignal
                                                                 : Algo3IConstants.NackSignal,
                                                             cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    tcs.TrySetCanceled();
                    return;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "[Algo3iPatientDownload] Record reply could not be written");
                    tcs.TrySetResult(DataTransmissionResult.DeviceTransmissionFail);
                    return;
                }
                _logger.Debug(
                    $"[Algo3iPatientDownload] Current record is complete and crc check is {(crcCheckOk ? "valid" : "invalid")} and sent {(crcCheckOk ? "ack" : "nack")} signal");

                if (!crcCheckOk)
                {
                    // Drops the failed record so the buffer keeps only records that passed their
                    // check.
                    receivedData.RemoveRange(receivedData.Count - Algo3IConstants.DeviceRawDataRecordSize,
                                             Algo3IConstants.DeviceRawDataRecordSize);
                    tcs.TrySetResult(DataTransmissionResult.CrcFailed);
                }
            }

            // Starts timing the wait until the next chunk.
            stopWatch.Reset();
            stopWatch.Start();
        }
    }

    /// <summary>
    /// Checks the last record in the buffer. Its final two bytes hold the expected CRC, and the
    /// DeviceDataRecordSize bytes starting two bytes into the record are the checked data. The
    /// buffer must end on a record boundary and hold at least one full record.
    /// </summary>
    private bool CheckCrc(List<byte> receivedData)
    {
        var crcBytes = new[]
        {
            receivedData[^2],
            receivedData[^1]
        };

        // The start is the record's first index plus two; for example, with two full records of
        // size R in the buffer, the start is R + 2.
        var dataToTest = receivedData.GetRange(
                                            receivedData.Count - Algo3IConstants.DeviceRawDataRecordSize + 2,
                                            Algo3IConstants.DeviceDataRecordSize
                                           )
                                           .ToArray();

        // BitConverter reads the two bytes in the machine's byte order, which is little-endian on
        // common platforms, so the first CRC byte is the low byte there.
        var originalCrc = BitConverter.ToUInt16(crcBytes, startIndex: 0);
        var isCrcOk     = dataToTest.CheckCrc(Algo3IConstants.DeviceDataRecordSize, originalCrc);

        return isCrcOk;
    }

    #endregion

    #region Helper-classes

    /// <summary>
    /// Payload layout taken from the header's format byte: 'E' selects FixedWidth and 'C' selects
    /// Tab.
    /// </summary>
    public enum DataFormat
    {
        FixedWidth,
        Tab
    }

    /// <summary>
    /// DeviceTransmissionNotStarted comes only from the start timeout; DeviceTransmissionFail comes
    /// from the gap timeout, a nack, or a failed write.
    /// </summary>
    private enum HeaderTransmissionResult
    {
        Success,
        DeviceTransmissionFail,
        DeviceTransmissionNotStarted
    }

    /// <summary>
    /// CrcFailed comes only from a bad record checksum; DeviceTransmissionFail comes from the gap
    /// timeout or a failed write.
    /// </summary>
    private enum DataTransmissionResult
    {
        Success,
        CrcFailed,
        DeviceTransmissionFail
    }

    #endregion
}
