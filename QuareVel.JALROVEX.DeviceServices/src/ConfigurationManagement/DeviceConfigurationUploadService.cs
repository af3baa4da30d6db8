/*
 * Uploads a device configuration to an instrument over a given communication channel and reports
 * the outcome as entries in a message container. The device object is first turned into raw flash
 * bytes. The device is then prepared: faster link, on-screen message, clock set, and a data
 * transaction started. Next come patient and configuration cleanup, garbage collection, the flash
 * upload, comment photos, duplicate-record deletion and a commit. Some failed steps end the
 * upload; others only add an entry and let it continue. A finally block always closes the device
 * message window and restores the default speed.
 */
using QuareVel.JALROVEX.DeviceServices.Resources;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.DeviceServices.ConfigurationManagement;

/// <summary>
/// Holds no per-upload state of its own. Each upload does set the channel on the injected command
/// execution service, so that service carries the channel of the most recent call.
/// </summary>
internal class DeviceConfigurationUploadService : IUploadDeviceConfigurationService
{
    /// <summary>
    /// Created from the log factory in the constructor under the shared logger name; used only for
    /// the two exceptions that are logged.
    /// </summary>
    private readonly ILogger _logger;

    private readonly ISwitchCommunicationSpeedService _switchCommunicationSpeedService;
    private readonly IProvideDeviceDataTransactionService _deviceDataTransactionService;
    private readonly IUploadFlashDataService _flashDataUploadService;
    private readonly IDisplayDeviceMessageService _displayDeviceMessageService;
    private readonly ISetDeviceDateTimeService _setDeviceDateService;
    private readonly ICleanupPatientAndTestsService _devicePatientAndTestsCleanupService;
    private readonly ICleanupDeviceConfigurationDataService _deviceConfigurationCleanupService;
    private readonly IDeleteDuplicateDeviceRecordsService _deleteDuplicateDeviceRecordsService;
    private readonly ICollectDeviceDataGarbageService _deviceGarbageCollectorService;
    private readonly ICloseDeviceMessageWindowService _deviceMessageWindowCloseService;
    private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;
    private readonly IProvideCommentPhotoDeviceTransmissionService _commentPhotoDeviceTransmissionService;
    /// <summary>
    /// Loaded anew on every upload call, not cached, so settings changes apply to the next upload.
    /// </summary>
    private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings> _loadDeviceSynchronizationSettingsService;
    /// <summary>
    /// Also loaded per call; only its DataDeletionRule is read, to decide patient deletion and to
    /// pass to configuration cleanup.
    /// </summary>
    private readonly ILoadConfigurationService<AlgoCommonSettings> _loadAlgoCommonSettingsService;
    private readonly IDumpFlashDataService _dumpFlashDataService;
    private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
    /// <summary>
    /// Creates one message container per upload, keyed by the caller's source id; every entry the
    /// upload adds goes there.
    /// </summary>
    private readonly IMessagingContainerManagerService _containerManagerService;

    /// <summary>
    /// Set of device types which don't support handling of the history within device firmware
    /// </summary>
    private readonly DeviceType[] _trackingOnlyDeviceType = [DeviceType.WirelessModemAccuScreen, DeviceType.WirelessModemSentieroAdvanced];

    /// <summary>
    /// Every dependency is required: the first null one in parameter order throws
    /// ArgumentNullException, so a partly built instance cannot exist.
    /// </summary>
    public DeviceConfigurationUploadService(ILogFactoryService logFactoryService,
                                            ISwitchCommunicationSpeedService switchCommunicationSpeedService,
                                            IProvideDeviceDataTransactionService deviceDataTransactionService,
                                            IUploadFlashDataService flashDataUploadService,
                                            IDisplayDeviceMessageService displayDeviceMessageService,
                                            ISetDeviceDateTimeService setDeviceDateService,
                                            ICleanupPatientAndTestsService devicePatientAndTestsCleanupService,
                                            ICleanupDeviceConfigurationDataService deviceConfigurationCleanupService,
                                            IDeleteDuplicateDeviceRecordsService deleteDuplicateDeviceRecordsService,
                                            ICollectDeviceDataGarbageService deviceGarbageCollectorService,
                                            ICloseDeviceMessageWindowService deviceMessageWindowCloseService,
                                            ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService,
                                            ILoadConfigurationService<AlgoCommonSettings> loadAlgoCommonSettingsService,
                                            IDumpFlashDataService dumpFlashDataService,
                                            IDeviceCommandExecutionService deviceCommandExecutionService,
                                            IMessagingContainerManagerService containerManagerService,
                                            ISerializeDeviceRawDataService deviceRawDataSerializationService,
                                            IProvideCommentPhotoDeviceTransmissionService commentPhotoDeviceTransmissionService)
    {
        // The factory itself is not stored; it is only used, after all other checks pass, to
        // create the logger.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));

        _switchCommunicationSpeedService = switchCommunicationSpeedService ?? throw new ArgumentNullException(nameof(switchCommunicationSpeedService));
        _deviceDataTransactionService = deviceDataTransactionService ?? throw new ArgumentNullException(nameof(deviceDataTransactionService));
        _flashDataUploadService = flashDataUploadService ?? throw new ArgumentNullException(nameof(flashDataUploadService));
        _displayDeviceMessageService = displayDeviceMessageService ?? throw new ArgumentNullException(nameof(displayDeviceMessageService));
        _setDeviceDateService = setDeviceDateService ?? throw new ArgumentNullException(nameof(setDeviceDateService));
        _devicePatientAndTestsCleanupService = devicePatientAndTestsCleanupService ?? throw new ArgumentNullException(nameof(devicePatientAndTestsCleanupService));
        _deviceConfigurationCleanupService = deviceConfigurationCleanupService ?? throw new ArgumentNullException(nameof(deviceConfigurationCleanupService));
        _deleteDuplicateDeviceRecordsService = deleteDuplicateDeviceRecordsService ?? throw new ArgumentNullException(nameof(deleteDuplicateDeviceRecordsService));
        _deviceGarbageCollectorService = deviceGarbageCollectorService ?? throw new ArgumentNullException(nameof(deviceGarbageCollectorService));
        _deviceMessageWindowCloseService = deviceMessageWindowCloseService ?? throw new ArgumentNullException(nameof(deviceMessageWindowCloseService));
        _loadDeviceSynchronizationSettingsService = loadDeviceSynchronizationSettingsService ?? throw new ArgumentNullException(nameof(loadDeviceSynchronizationSettingsService));
        _loadAlgoCommonSettingsService = loadAlgoCommonSettingsService ?? throw new ArgumentNullException(nameof(loadAlgoCommonSettingsService));
        _dumpFlashDataService = dumpFlashDataService ?? throw new ArgumentNullException(nameof(dumpFlashDataService));
        _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
        _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
        _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));
        _commentPhotoDeviceTransmissionService = commentPhotoDeviceTransmissionService ?? throw new ArgumentNullException(nameof(commentPhotoDeviceTransmissionService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Returns (true, raw bytes) after a committed upload, (true, empty array) when serialization
    /// yields no bytes, and (false, null) on every other path. Only the channel and device are
    /// null-checked; a null deletablePatientIds is treated as empty.
    /// </summary>
    public async Task<(bool success, byte[]? uploadedRawData)> TryUploadConfigurationDataAsync(ICommunicationChannelService communicationChannelService,
                                                                                               IDataExchangeResultSet acquiredUploadConfigurationData,
                                                                                               AsagDevice asagDevice,
                                                                                               IEnumerable<Guid> deletablePatientIds,
                                                                                               Guid messageContainerSourceId,
                                                                                               CancellationToken cancellationToken)
    {
        if (communicationChannelService is null) throw new ArgumentNullException(nameof(communicationChannelService));
        if (asagDevice is null) throw new ArgumentNullException(nameof(asagDevice));

        // Created before the try so the finally block and every early-return path can add entries
        // to the same container.
        var messageContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerSourceId);

        try
        {
            // Must be set before any device command runs, since the injected services presumably
            // reach the device through this shared command execution service.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            var deviceSynchronizationSettings = _loadDeviceSynchronizationSettingsService.Load();
            var deviceCommonConfiguration = _loadAlgoCommonSettingsService.Load();
            // A device without a type becomes Unknown, which is not in the tracking-only set, so
            // it gets full patient handling.
            var deviceType = asagDevice.DeviceType.HasValue ? (DeviceType)asagDevice.DeviceType.Value : DeviceType.Unknown;
            // For example, WirelessModemAccuScreen gives true: patient deletion below is skipped
            // and true is passed to configuration cleanup.
            var deviceSupportsTrackingPatientsOnly = _trackingOnlyDeviceType.Contains(deviceType);
            byte[]? deviceRawData;

            try
            {
                // Serialization has its own try so its exception is logged and turned into (false,
                // null); no container entry is added for it.
                deviceRawData = _deviceRawDataSerializationService.Serialize(asagDevice, acquiredUploadConfigurationData, asagDevice.Localizations, asagDevice.Language);

                // No bytes means nothing to upload: the call succeeds with an empty array and
                // skips all device steps, though the finally block still closes the message window
                // and sets the default speed.
                if (!deviceRawData.Any()) return (true, Array.Empty<byte>());
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Serializing device configuration data failed");
                return (false, null);
            }

            // Writes the raw bytes out for inspection only when the setting is on. The name suffix
            // uses the device type, battery percent padded to three digits and serial, e.g.
            // battery 7 gives "-…-007-…-config".
            if (deviceSynchronizationSettings.DumpConfigurationFlashData)
            {
                _dumpFlashDataService.Dump(deviceRawData, $"-{asagDevice.DeviceType}-{asagDevice.BatteryLoadInPercent:000}-{asagDevice.Serial}-config");
            }

            // Raises the link speed before the long transfer; the finally block switches back to
            // the default on every exit after this point too.
            await _switchCommunicationSpeedService.SwitchToMaxSpeedAsync(communicationChannelService, messageContainerSourceId, cancellationToken);

            // Its result is ignored; the same message is shown again before configuration cleanup
            // and before the flash upload.
            await _displayDeviceMessageService.TryDisplayMessageAsync(communicationChannelService, StringResources.DeviceConfiguration_DeviceUploadMessage, cancellationToken);

            // A clock that could not be set is not fatal: only an info entry is added and the
            // upload goes on.
            var setDeviceDateTimeSuccess = await _setDeviceDateService.TrySetCurrentDateTimeAsync(communicationChannelService, cancellationToken);
            if (!setDeviceDateTimeSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationSynchronizationInfo, StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedSetDateTimeMessage);
            }

            // Opening the transaction is required; if it fails, the upload stops before anything
            // on the device is deleted or written.
            var startDataTransactionSuccess = await _deviceDataTransactionService.StartAsync(communicationChannelService, cancellationToken);

            if (!startDataTransactionSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationFailed, StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_CantPrepareTransactionMessage);
                return (false, null);
            }

            // Tracking-only devices skip deletion by patient id here; their handling is left to
            // configuration cleanup through the flag passed below.
            if (!deviceSupportsTrackingPatientsOnly)
            {
                // Reuses the sequence when it already is an array, otherwise copies it; null
                // becomes an empty array.
                var deletedPatientIds = (deletablePatientIds as Guid[]) ?? deletablePatientIds?.ToArray() ?? Array.Empty<Guid>();

                // Patients are removed only under the AfterSuccessfullDownload rule and only when
                // there are ids; a failed removal adds an info entry but is not fatal.
                if (deviceCommonConfiguration.DataDeletionRule == InstrumentDataDeletionRule.AfterSuccessfullDownload && deletedPatientIds.Any())
                {
                    var removePatientAndTestsSuccess = await _devicePatientAndTestsCleanupService.TryCleanupByPatientIdsAsync(communicationChannelService, deletedPatientIds, messageContainerSourceId, cancellationToken);

                    if (!removePatientAndTestsSuccess)
                    {
                        messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationSynchronizationInfo, StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedToRemovePatientsAndTestsMessage);
                    }
                }
            }

            await _displayDeviceMessageService.TryDisplayMessageAsync(communicationChannelService, StringResources.DeviceConfiguration_DeviceUploadMessage, cancellationToken);

            // Failure here is fatal and returns before CommitAsync is called, so the transaction
            // opened above is never committed.
            var cleanupDeviceSuccess = await _deviceConfigurationCleanupService.TryCleanupAsync(communicationChannelService,
                                                                                                deviceSupportsTrackingPatientsOnly,
                                                                                                deviceCommonConfiguration.DataDeletionRule,
                                                                                                messageContainerSourceId,
                                                                                                cancellationToken);
            if (!cleanupDeviceSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationFailed, StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedToRemoveConfigurationDataMessage);
                return (false, null);
            }

            // Emptying orphans and collecting garbage are separate calls; either may fail without
            // stopping the upload, each adding its own category.
            var emptyDeviceOrphanSuccess = await _deviceGarbageCollectorService.TryEmptyOrphanAsync(communicationChannelService, cancellationToken);

            if (!emptyDeviceOrphanSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.GarbageCollectorEmptyOrphanFailed, StringResources.AsagDeviceDataSynchronizationCategory_GarbageCollectorEmptyOrphanFailed_FailedToEmptyOrphanMessage);
            }

            var collectDeviceGarbageSuccess = await _deviceGarbageCollectorService.TryCollectAsync(communicationChannelService, cancellationToken);

            if (!collectDeviceGarbageSuccess)
            {
                // This entry carries only its category, with null text.
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.GarbageCollectorFailed, null);
            }

            await _displayDeviceMessageService.TryDisplayMessageAsync(communicationChannelService, StringResources.DeviceConfiguration_DeviceUploadMessage, cancellationToken);

            // Writes the serialized bytes from above to the device; failure ends the upload as
            // failed before photos, duplicates and commit.
            var uploadFlashDataSuccess = await _flashDataUploadService.TryUploadAsync(communicationChannelService, asagDevice, deviceRawData, cancellationToken);

            if (!uploadFlashDataSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationFailed, StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_FailedToUploadDeviceConfigMessage);
                return (false, null);
            }

            // Photos get their own try so any exception becomes a failed-photo entry and the
            // upload still goes on to duplicate deletion and commit.
            try
            {
                // Item1 is the overall success and Item2 the per-photo results; a null Item2 is
                // replaced by an empty list.
                var commentPhotoUploadResult = await _commentPhotoDeviceTransmissionService.TryUploadCommentPhotosAsync(communicationChannelService, acquiredUploadConfigurationData, false, cancellationToken);

                bool transmissionSuccess = commentPhotoUploadResult.Item1;
                List<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>> transmittedCommentPhotoCollection = commentPhotoUploadResult.Item2?.ToList() ?? new List<CommentPhotoDeviceTransmissionResultInformation<CommentPhotoDeviceUploadResultStateType>>();

                // The overall failure entry does not stop the per-photo results below from being
                // reported.
                if (!transmissionSuccess)
                {
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CompletedCommentPhotoUploadFailed, StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUploadFailed);
                }

                // Counts results in none of the three failure states. For example, 5 results with
                // one Skipped and one UploadFailed give a count of 3 and two per-photo entries.
                var commentPhotoTransactionSuccessCount = 0;

                foreach (var transmissionResult in transmittedCommentPhotoCollection)
                {
                    switch (transmissionResult.TransmissionResult)
                    {
                        case CommentPhotoDeviceUploadResultStateType.Skipped:
                            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CommentPhotoUploadSkipped, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoUploadSkipped, transmissionResult.Id));
                            break;

                        case CommentPhotoDeviceUploadResultStateType.DeviceFileExistsFailed:
                            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CommentPhotoUploadExistsOnDeviceFailed, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoUploadExistsOnDeviceFailed, transmissionResult.Id));
                            break;

                        case CommentPhotoDeviceUploadResultStateType.UploadFailed:
                            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CommentPhotoUploadFailed, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_CommentPhotoUploadFailed, transmissionResult.Id));
                            break;

                        default:
                            commentPhotoTransactionSuccessCount++;
                            break;
                    }
                }

                // The summary with the success count is added only when at least one result came
                // back; an empty list adds no summary.
                if (transmittedCommentPhotoCollection.Any())
                {
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CompletedCommentPhotoUpload, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUpload, commentPhotoTransactionSuccessCount));
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while uploading comment photos");
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CompletedCommentPhotoUploadFailed, StringResources.AsagDeviceDataSynchronizationCategory_CompletedCommentPhotoUploadFailed);
            }

            // Runs inside the open transaction before the commit; failure adds an entry with null
            // text and is not fatal.
            var deletedDuplicateDeviceRecordsSuccess = await _deleteDuplicateDeviceRecordsService.TryDeleteAsync(communicationChannelService, cancellationToken);

            if (!deletedDuplicateDeviceRecordsSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeleteDuplicatesFailed, null);
            }

            // Committing is the last device step; it runs only after every earlier fatal step has
            // passed.
            var endDataTransactionSuccess = await _deviceDataTransactionService.CommitAsync(communicationChannelService, cancellationToken);
            // A failed commit adds its own entry and ends the upload as failed, without the success
            // message.
            if (!endDataTransactionSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CompletedConfigurationTransactionFailed, null);
                return (false, null);
            }

            // The success entry is added only after a successful commit, so a container holding it
            // means the transaction ended.
            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationCompletedSuccessfully, StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationCompletedSuccessfully_UploadOkMessage);

            // Returns the same bytes that were written to flash, so the caller holds what the
            // device now contains.
            return (true, deviceRawData);
        }
        catch
        {
            // Any exception from the awaited steps, including cancellation, becomes (false, null)
            // with no log and no container entry.
            return (false, null);
        }
        finally
        {
            // Runs on every exit from the outer try, including the early returns. A failed close
            // adds an entry but does not change the returned tuple; an exception thrown here is
            // not caught and would propagate instead.
            var closeMessageWindowSuccess = await _deviceMessageWindowCloseService.TryCloseAsync(communicationChannelService, cancellationToken);

            if (!closeMessageWindowSuccess)
            {
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CloseMessagePanelFailed, null);
            }

            // Runs even on paths that never switched to max speed, such as failed or empty
            // serialization; its result is not checked.
            await _switchCommunicationSpeedService.SwitchToDefaultSpeedAsync(communicationChannelService, messageContainerSourceId, cancellationToken);
        }
    }
}
