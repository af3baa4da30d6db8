/*
 * Downloads the complete patient data from a connected device over a communication channel and
 * turns it into a filtered data exchange result set. TryDownloadAllPatientsAsync runs a fixed
 * sequence: it checks the device's communication license, shows a status text on the device, pulls
 * the raw flash data at maximum link speed, deserializes it at default speed, fetches comment
 * photos at maximum speed again, adjusts patient types for two device types and filters the
 * result. Failures are reported as entries in a message container for the given messaging source
 * id and as a false flag in the returned tuple, not as exceptions. The exceptions are null
 * arguments and cancellation, which reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.LicenseManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.DeviceServices.Resources;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.JALROVEX.DeviceServices.PatientManagement
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class AllPatientDataDownloadService : IDownloadAllPatientDataService
    {
        /// <summary>
        /// Every dependency is required: the constructor rejects null for each one, so no method
        /// checks them again before use.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IDisplayDeviceMessageService _deviceMessageDisplayService;
        private readonly ISwitchCommunicationSpeedService _switchSpeedService;
        private readonly IQueryDeviceLicenseService _deviceLicenseQueryService;
        private readonly IDownloadFlashDataService _deviceDataDownloadService;
        private readonly IDeserializeDeviceRawDataService _deviceRawDataDeserializationService;
        private readonly IFilterDownloadedDataExchangeResultSetService _filterDownloadedDataExchangeResultSetServiceService;
        private readonly IMessagingContainerManagerService _containerManagerService;
        private readonly IProvideCommentPhotoDeviceTransmissionService _commentPhotoDeviceTransmissionService;
        private readonly ICreateDataExchangeResultSetService _createDataExchangeResultSetService;

        public AllPatientDataDownloadService(ILogFactoryService logFactoryService,
                                             IDisplayDeviceMessageService deviceMessageDisplayService,
                                             ISwitchCommunicationSpeedService switchSpeedService,
                                             IQueryDeviceLicenseService deviceLicenseQueryService,
                                             IDownloadFlashDataService deviceDataDownloadService,
                                             IDeserializeDeviceRawDataService deviceRawDataDeserializationService,
                                             IFilterDownloadedDataExchangeResultSetService filterDownloadedDataExchangeResultSetServiceService,
                                             IMessagingContainerManagerService containerManagerService,
                                             IProvideCommentPhotoDeviceTransmissionService commentPhotoDeviceTransmissionService,
                                             ICreateDataExchangeResultSetService createDataExchangeResultSetService)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

            _deviceMessageDisplayService = deviceMessageDisplayService ?? throw new ArgumentNullException(nameof(deviceMessageDisplayService));
            _switchSpeedService = switchSpeedService ?? throw new ArgumentNullException(nameof(switchSpeedService));
            _deviceLicenseQueryService = deviceLicenseQueryService ?? throw new ArgumentNullException(nameof(deviceLicenseQueryService));
            _deviceDataDownloadService = deviceDataDownloadService ?? throw new ArgumentNullException(nameof(deviceDataDownloadService));
            _deviceRawDataDeserializationService = deviceRawDataDeserializationService ?? throw new ArgumentNullException(nameof(deviceRawDataDeserializationService));
            _filterDownloadedDataExchangeResultSetServiceService =
                filterDownloadedDataExchangeResultSetServiceService ?? throw new ArgumentNullException(nameof(filterDownloadedDataExchangeResultSetServiceService));
            _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
            _commentPhotoDeviceTransmissionService = commentPhotoDeviceTransmissionService ?? throw new ArgumentNullException(nameof(commentPhotoDeviceTransmissionService));
            _createDataExchangeResultSetService = createDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(createDataExchangeResultSetService));

            // The logger is created last, so a constructor that throws on a null service argument
            // never asks the factory for a logger.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        // ReSharper disable once CognitiveComplexity
        public async Task<(bool DownloadSuccessful, IDataExchangeResultSet? DataExchangeResultSet, byte[]? RawFlashData)> TryDownloadAllPatientsAsync(ICommunicationChannelService communicationChannelService,
                                                                                                                                                       AsagDevice asagDevice,
                                                                                                                                                       Guid messagingSourceId,
                                                                                                                                                       CancellationToken cancellationToken)
        {
            // Only the channel and the device are validated, while messagingSourceId is passed on
            // unchanged to the message container and the speed switches.
            if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));
            if (asagDevice is null) throw new ArgumentNullException(nameof(asagDevice));

            // Measures the whole download; the finally block stops it and logs the elapsed time on
            // every exit, including the early failure returns and a propagated cancellation.
            var sw = new Stopwatch();
            // All user-facing outcome messages of this call go into this container, while the
            // returned tuple carries only the success flag and the data.
            var messageContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messagingSourceId);
            // Starts as an empty result set so later stages always have a non-null set to work on,
            // for example when the device returns no flash data and deserialization is skipped.
            var dataExchangeResultSet = _createDataExchangeResultSetService.Create();

            try
            {
                sw.Start();

                var license = await _deviceLicenseQueryService.GetLicenseAsync(communicationChannelService,
                                                                               cancellationToken);

                // A missing license is treated the same as one without the communication right,
                // and the call stops before the status text, speed switch or data transfer.
                if (license is null ||
                    !license.HasCommunicationLicense)
                {
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DatadownloadFailed,
                                         StringResources.AsagDeviceDataSynchronizationCategory_DatadownloadFailed_NoCommunicationLicenseMessage);
                    return (DownloadSuccessful: false,
                            null,
                            null);
                }

                // The outcome of showing the status text is not checked, so a device that cannot
                // show it does not stop the download.
                await _deviceMessageDisplayService.TryDisplayMessageAsync(communicationChannelService,
                                                                          StringResources.DeviceSynchronization_DownloadPatientData,
                                                                          cancellationToken);
                // The bulk flash transfer runs at maximum link speed and the link is switched back
                // to default speed once it has succeeded.
                await _switchSpeedService.SwitchToMaxSpeedAsync(communicationChannelService,
                                                                messagingSourceId,
                                                                cancellationToken);

                var (downloadSuccessful, downloadedFlashData) = await _deviceDataDownloadService.TryDownloadAsync(communicationChannelService,
                                                                                                                  asagDevice,
                                                                                                                  cancellationToken);

                // A failed transfer returns no data at all, so the caller gets neither a result
                // set nor partial flash content.
                if (!downloadSuccessful)
                {
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DatadownloadFailed,
                                         StringResources.AsagDeviceDataSynchronizationCategory_DatadownloadFailed_UnencryptedDataDownloadFailed);
                    return (DownloadSuccessful: false,
                            null,
                            null);
                }

                await _switchSpeedService.SwitchToDefaultSpeedAsync(communicationChannelService,
                                                                    messagingSourceId,
                                                                    cancellationToken);
                // Stops the call before deserialization if the token was signalled during the
                // transfer; the resulting OperationCanceledException is excluded by the outer
                // catch filter and so reaches the caller.
                cancellationToken.ThrowIfCancellationRequested();

                try
                {
                    // A null payload after a successful transfer keeps the empty result set from
                    // the start, and processing continues with it.
                    if (downloadedFlashData is not null)
                    {
                        dataExchangeResultSet = await _deviceRawDataDeserializationService.DeserializeAsync(downloadedFlashData,
                                                                                                            cancellationToken);
                    }
                }
                catch (Exception exc)
                {
                    _logger.Error(exc,
                                  "Failure while deserializing data");
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.FlashDataDeserializationFailed,
                                         StringResources.AsagDeviceDataSynchronizationCategory_FlashDataDeserializationFailed_RawDataParsingFailedMessage);
                    // The raw bytes are still returned on a parsing failure so the caller keeps
                    // the downloaded data; because the assignment above never completed, the
                    // result set returned is the empty one created at the start.
                    return (DownloadSuccessful: false,
                            DataExchangeResultSet: dataExchangeResultSet,
                            RawFlashData: downloadedFlashData);
                }

                // The photo transfer gets its own high-speed phase and takes the deserialized
                // result set as input.
                await _switchSpeedService.SwitchToMaxSpeedAsync(communicationChannelService,
                                                                messagingSourceId,
                                                                cancellationToken);

                try
                {
                    var (isDownloaded, commentPhotoResults) = await _commentPhotoDeviceTransmissionService.TryDownloadCommentPhotosAsync(communicationChannelService,
                                                                                                                                        dataExchangeResultSet,
                                                                                                                                        false,
                                                                                                                                        cancellationToken);

                    // A null result list is replaced by an empty one, so the loop and the summary
                    // below simply do nothing.
                    var commentPhotoDeviceTransmissionResultInformations = commentPhotoResults?.ToList() ?? new List<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceDownloadResultStateType>>();

                    // An unsuccessful photo transfer only adds a message: the per-photo results
                    // are still evaluated and the overall download can still succeed.
                    if (!isDownloaded)
                    {
                        messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CommentPhotoDownloadFailed,
                                             StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownloadFailed);
                    }

                    var photosSuccessfullyDownloaded = 0;

                    foreach (var photo in commentPhotoDeviceTransmissionResultInformations)
                    {
                        // The null-conditional switch sends a null entry, and any state other than
                        // the three listed below, to the default branch, where it counts as
                        // downloaded. For example, five results with one Skipped and one
                        // DownloadFailed give a count of three.
                        switch (photo?.TransmissionResult)
                        {
                            case CommentPhotoDeviceDownloadResultStateType.Skipped:
                                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CommentPhotoDownloadSkipped,
                                                     string.Format(StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadSkipped, photo.Id));
                                break;
                            case CommentPhotoDeviceDownloadResultStateType.EmptyRawData:
                                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CommentPhotoDownloadEmptyRawData,
                                                     string.Format(StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoDownloadEmptyRawData, photo.Id));
                                break;
                            case CommentPhotoDeviceDownloadResultStateType.DownloadFailed:
                                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CommentPhotoDownloadFailed,
                                                     string.Format(StringResources.AsagDeviceDataSynchronizationCategory_DownloadFailed, photo.Id));
                                break;
                            default:
                                photosSuccessfullyDownloaded++;
                                break;
                        }
                    }

                    // The summary with the success count is added only when at least one result
                    // came back, so a device without photos produces no photo summary.
                    if (commentPhotoDeviceTransmissionResultInformations.Any())
                    {
                        messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CompletedCommentPhotoDownload,
                                             string.Format(StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownload, photosSuccessfullyDownloaded));
                    }
                }
                catch (Exception exc)
                {
                    _logger.Error(exc,
                                  "Failure while downloading comment photos");
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CompletedCommentPhotoDownloadFailed,
                                         StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoDownloadFailed);
                    // Unlike a false flag from the photo service, an exception in this stage fails
                    // the whole download, although the result set, still unfiltered, and the raw
                    // bytes are returned.
                    return (DownloadSuccessful: false,
                            DataExchangeResultSet: dataExchangeResultSet,
                            RawFlashData: downloadedFlashData);
                }

                // The link goes back to default speed for the remaining steps, none of which is
                // passed the communication channel.
                await _switchSpeedService.SwitchToDefaultSpeedAsync(communicationChannelService,
                                                                    messagingSourceId,
                                                                    cancellationToken);

                // For both device types, patient entries with no patient type are set to
                // ManagedLocally, and for 30310 the filter also matches entries already set to
                // ManagedLocally. Entries whose Patient is null never match, so the null-forgiving
                // access below never meets a null.
                if (asagDevice.DeviceType is 30310 or
                                                30212)
                {
                    //special-handling for open-pressure-devices, PatientType of Patients (not templates!) needs to be set to OpenPressure
                    foreach (var patientInformation in dataExchangeResultSet.GetEntities<Dto.PatientManagement.DtoPatientInformation>()
                                                                            .Where(p => p.Patient is { PatientType: null } ||
                                                                                        (asagDevice.DeviceType == 30310 &&
                                                                                         p.Patient is { PatientType: PatientType.ManagedLocally })))
                    {
                        patientInformation.Patient!.PatientType = PatientType.ManagedLocally;
                    }
                }

                // Filtering writes into a new, separate result set, and on this path only the
                // filtered set is returned, not the deserialized one.
                var filteredDataExchangeResultSet = _createDataExchangeResultSetService.Create();
                await _filterDownloadedDataExchangeResultSetServiceService.FilterAsync(asagDevice,
                                                                                       dataExchangeResultSet,
                                                                                       filteredDataExchangeResultSet,
                                                                                       cancellationToken);

                // A last cancellation check after filtering, so a token signalled during filtering
                // leads to an exception rather than a success result.
                cancellationToken.ThrowIfCancellationRequested();

                return (DownloadSuccessful: true,
                        DataExchangeResultSet: filteredDataExchangeResultSet,
                        RawFlashData: downloadedFlashData);
            }
            catch (Exception exc) when (exc is not OperationCanceledException)
            {
                // Any other exception, such as one from the license query or a speed switch, is
                // only logged and ends in a false result with no data; no message is added to the
                // container for it.
                _logger.Error(exc,
                              "Failure while download session patient data from device.");
                return (DownloadSuccessful: false,
                        null,
                        null);
            }
            finally
            {
                sw.Stop();
                // N0 formats the milliseconds with group separators, for example 12345 as 12,345
                // under an English culture.
                _logger.Info($"Downloading data from device took {sw.ElapsedMilliseconds:N0} ms");
            }
        }
    }
}
