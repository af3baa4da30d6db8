/*
 * Runs one synchronization with an Algo3I device: it gets a communication channel for the
 * connection string, downloads patient data over it, disposes the channel, and stores the result
 * set when data came back and the client can accept it. Progress and failures are reported through
 * the messaging container manager under two new source ids, one for getting the channel and one
 * for the download and store, and failures are also logged. Every failure path, cancellation
 * included, returns a false DataExchangeResult instead of throwing. Only a run that reaches the
 * end returns true.
 */
using QuareVel.Logger.Contracts.Services;
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Algo3i.Model;

#nullable enable
namespace QuareVel.Algo3i.Services
{
    internal class Algo3IDeviceSynchronizationService : ISynchronizationAlgo3IDeviceService
    {
        private readonly ILogger _logger;
        private readonly IAlgo3IDownloadPatientDataService _algo3IDownloadPatientDataService;
        private readonly IProvideCommunicationChannelFactoryService _communicationChannelFactoryService;
        private readonly IMessagingContainerManagerService _messagingContainerManager;
        private readonly IStoreDataExchangeResultSetService _storeDataExchangeResultSetService;

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException. The logger
        /// is created from the factory under Constants.LoggerName.
        /// </summary>
        public Algo3IDeviceSynchronizationService(ILogFactoryService logFactoryService,
            IAlgo3IDownloadPatientDataService algo3IDownloadPatientDataService,
            IProvideCommunicationChannelFactoryService communicationChannelFactoryService,
            IMessagingContainerManagerService messagingContainerManager,
            IStoreDataExchangeResultSetService storeDataExchangeResultSetService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _algo3IDownloadPatientDataService = algo3IDownloadPatientDataService ?? throw new ArgumentNullException(nameof(algo3IDownloadPatientDataService));
            _communicationChannelFactoryService = communicationChannelFactoryService ?? throw new ArgumentNullException(nameof(communicationChannelFactoryService));
            _messagingContainerManager = messagingContainerManager ?? throw new ArgumentNullException(nameof(messagingContainerManager));
            _storeDataExchangeResultSetService = storeDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(storeDataExchangeResultSetService));

            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public async Task<DataExchangeResult> SynchronizeAsync(QuareVel.Device.Communication.Model.IDevice client, string deviceConnectionString, CancellationToken cancellationToken)
        {
            // Two ids are created up front so that messages about getting the channel and messages
            // about the download and store go to separate message containers.
            Guid syncSourceId = Guid.NewGuid();
            Guid diagnosticsSourceId = Guid.NewGuid();

            // The summary data is built before the type check. A client that is not an
            // Algo3IDeviceInformation makes the method return false at once, with no log entry or
            // summary.
            var algo3IDeviceInformation = client as Algo3IDeviceInformation;
            Algo3IDeviceSynchronizationSummaryData algo3ISyncrhonizationDetailData = new Algo3IDeviceSynchronizationSummaryData() { Algo3IDevice = algo3IDeviceInformation };

            if (algo3IDeviceInformation == null) return new DataExchangeResult(false);

            // Starts as Guid.Empty and is switched to the id of the stage in progress, so the
            // catch blocks below report the failed summary against whichever stage was running.
            Guid currentSourceId = new();
            // Holds the container of the current stage, so the cancellation handler adds its
            // messages to whichever container was created last.
            IMessagingService<Algo3IDeviceDataSynchronizationCategory>? exceptionMessageContainer = null;
            try
            {
                ICommunicationChannelService? communicationChannel = null;
                IDataExchangeResultSet? algo3IDataExchangeResults;

                try
                {
                    currentSourceId = diagnosticsSourceId;

                    exceptionMessageContainer = _messagingContainerManager.CreateMessageContainer<Algo3IDeviceDataSynchronizationCategory>(currentSourceId);

                    try
                    {
                        communicationChannel = await _communicationChannelFactoryService.GetWhenAvailable(deviceConnectionString, cancellationToken);
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        _logger.Error(ex, "Failure getting communication channel.");
                        exceptionMessageContainer?.Add(Algo3IDeviceDataSynchronizationCategory.DeviceCommunicationError, StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_DataDownloadCommunicationFailed);
                        throw;
                    }

                    // A null channel ends the run as failed without setting any summary.
                    if (communicationChannel == null) return new DataExchangeResult(false);

                    _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationStartDeviceTransmission, algo3ISyncrhonizationDetailData);

                    // From here on the sync id is current, and replacing the container sends later
                    // cancellation messages to the download stage.
                    currentSourceId = syncSourceId;

                    exceptionMessageContainer = _messagingContainerManager.CreateMessageContainer<Algo3IDeviceDataSynchronizationCategory>(currentSourceId);

                    (bool downloadSucceeded, IDataExchangeResultSet? algo3IDataExchangeResults, byte[]? stateData) downloadResult =
                        await _algo3IDownloadPatientDataService.DownloadPatientDataAsync(communicationChannel, currentSourceId, cancellationToken);

                    // A download reported as unsuccessful is marked failed under the sync id
                    // without a log entry, since no exception occurred.
                    if (downloadResult.downloadSucceeded == false)
                    {
                        _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, algo3ISyncrhonizationDetailData);

                        return new DataExchangeResult(false);
                    }

                    algo3IDataExchangeResults = downloadResult.algo3IDataExchangeResults;
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    _logger.Error(ex, "Failure while downloading data from device.");
                    _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, algo3ISyncrhonizationDetailData);
                    return new DataExchangeResult(false);
                }
                finally
                {
                    // Runs on every exit from the block, including returns and cancellation, so
                    // the channel is released before the storing step and is not held open while
                    // results are written.
                    communicationChannel?.Dispose();
                }

                try
                {
                    // Reached only after a successful download, when algo3IDataExchangeResults has
                    // been assigned from the download result.
                    if (algo3IDataExchangeResults!.IsAnyDataAvailable())
                    {
                        // Results are stored only when the client also implements
                        // IDataExchangeClient. Otherwise, or when no data is available, nothing is
                        // stored and the run still ends as successful.
                        if (client is IDataExchangeClient dataExchangeClient)
                        {
                            var storeDataExchangeResult = await _storeDataExchangeResultSetService.StoreAsync(dataExchangeClient, algo3IDataExchangeResults, currentSourceId, cancellationToken);

                            if (storeDataExchangeResult.IsOperationSuccessful == false)
                            {
                                _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, algo3ISyncrhonizationDetailData);
                                return new DataExchangeResult(false);
                            }
                        }
                    }
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    _logger.Error(ex, "Failure while storing downloaded data from device.");
                    _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, algo3ISyncrhonizationDetailData);
                    return new DataExchangeResult(false);
                }

                _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationSuccessfully, algo3ISyncrhonizationDetailData);
            }
            catch (OperationCanceledException)
            {
                exceptionMessageContainer?.Add(Algo3IDeviceDataSynchronizationCategory.OperationCancelled, StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_DataDownloadCancelled
                    + Environment.NewLine + StringResources.Algo3IDeviceDataSynchronizationCategory_DatadownloadFailed_OperationCancelled);
                _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, algo3ISyncrhonizationDetailData);
                return new DataExchangeResult(false);
            }
            catch (Exception)
            {
                _messagingContainerManager.SetSummary(currentSourceId, Algo3IDeviceSynchronizationSummary.DeviceSynchronizationFailed, algo3ISyncrhonizationDetailData);
                return new DataExchangeResult(false);
            }

            return new DataExchangeResult(true);
        }
    }
}
