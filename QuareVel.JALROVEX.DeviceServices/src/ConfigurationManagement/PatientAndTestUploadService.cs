/*
 * Uploads a serialized device configuration, including patient and test data, to a device inside a
 * device data transaction, and records each step's outcome in a message container created for the
 * call. The device is first switched to maximum communication speed and shown an upload message.
 * Then the date is set, a transaction is started, old patient and test data are optionally
 * removed, the raw block is uploaded, duplicate records are deleted, garbage is collected and the
 * transaction is committed. Soft failures only add messages. Hard failures close the message
 * window, restore default speed and return (false, null). On success the uploaded raw bytes are
 * returned.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.InstrumentManagement.Model;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.Services.Contracts.Diagnostic;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.JALROVEX.DeviceServices.ConfigurationManagement
{
    internal class PatientAndTestUploadService : Contracts.ConfigurationManagement.IUploadPatientAndTestService
    {
        #region Fields

        /// <summary>
        /// Created in the constructor from the log factory; in this class it only logs a
        /// serialization failure.
        /// </summary>
        private readonly Logger.Contracts.Services.ILogger _logger;
        private readonly ISwitchCommunicationSpeedService _switchCommunicationSpeedService;
        private readonly IProvideDeviceDataTransactionService _deviceDataTransactionService;
        private readonly IUploadFlashDataService _flashDataUploadService;
        private readonly IDisplayDeviceMessageService _displayDeviceMessageService;
        private readonly ISetDeviceDateTimeService _setDeviceDateService;
        private readonly ICleanupPatientAndTestsService _devicePatientAndTestsCleanupService;
        private readonly IDeleteDuplicateDeviceRecordsService _deleteDuplicateDeviceRecordsService;
        private readonly ICollectDeviceDataGarbageService _deviceGarbageCollectorService;
        private readonly ICloseDeviceMessageWindowService _deviceMessageWindowCloseService;
        /// <summary>
        /// Supplies the DumpConfigurationFlashData flag, which decides whether the serialized bytes
        /// are also passed to the dump service.
        /// </summary>
        private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings> _loadDeviceSynchronizationSettingsService;
        /// <summary>
        /// Supplies DataDeletionRule, which decides whether existing patient and test data are
        /// removed before the block upload.
        /// </summary>
        private readonly ILoadConfigurationService<AlgoCommonSettings> _loadAlgoCommonSettingsService;
        private readonly IDumpFlashDataService _dumpFlashDataService;
        private readonly IDeviceCommandExecutionService _deviceCommandExecutionService;
        /// <summary>
        /// Creates the per-call message container that collects step results under
        /// messageContainerSourceId.
        /// </summary>
        private readonly IMessagingContainerManagerService _containerManagerService;
        private readonly ISerializeDeviceRawDataService _deviceRawDataSerializationService;

        #endregion Fields


        #region Construction

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException. The log
        /// factory is checked first but is used only to create the logger at the end.
        /// </summary>
        public PatientAndTestUploadService(
            ILogFactoryService logFactoryService,
            ISwitchCommunicationSpeedService switchCommunicationSpeedService,
            IProvideDeviceDataTransactionService deviceDataTransactionService,
            IUploadFlashDataService flashDataUploadService,
            IDisplayDeviceMessageService displayDeviceMessageService,
            ISetDeviceDateTimeService setDeviceDateService,
            ICleanupPatientAndTestsService devicePatientAndTestsCleanupService,
            IDeleteDuplicateDeviceRecordsService deleteDuplicateDeviceRecordsService,
            ICollectDeviceDataGarbageService deviceGarbageCollectorService,
            ICloseDeviceMessageWindowService deviceMessageWindowCloseService,
            ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService,
            ILoadConfigurationService<AlgoCommonSettings> loadAlgoCommonSettingsService,
            IDumpFlashDataService dumpFlashDataService,
            IDeviceCommandExecutionService deviceCommandExecutionService,
            IMessagingContainerManagerService containerManagerService,
            ISerializeDeviceRawDataService deviceRawDataSerializationService)
        {
            if (logFactoryService == null)
                throw new ArgumentNullException(nameof(logFactoryService));
            _switchCommunicationSpeedService = switchCommunicationSpeedService ?? throw new ArgumentNullException(nameof(switchCommunicationSpeedService));
            _deviceDataTransactionService = deviceDataTransactionService ?? throw new ArgumentNullException(nameof(deviceDataTransactionService));
            _flashDataUploadService = flashDataUploadService ?? throw new ArgumentNullException(nameof(flashDataUploadService));
            _displayDeviceMessageService = displayDeviceMessageService ?? throw new ArgumentNullException(nameof(displayDeviceMessageService));
            _setDeviceDateService = setDeviceDateService ?? throw new ArgumentNullException(nameof(setDeviceDateService));
            _devicePatientAndTestsCleanupService = devicePatientAndTestsCleanupService ?? throw new ArgumentNullException(nameof(devicePatientAndTestsCleanupService));
            _deleteDuplicateDeviceRecordsService = deleteDuplicateDeviceRecordsService ?? throw new ArgumentNullException(nameof(deleteDuplicateDeviceRecordsService));
            _deviceGarbageCollectorService = deviceGarbageCollectorService ?? throw new ArgumentNullException(nameof(deviceGarbageCollectorService));
            _deviceMessageWindowCloseService = deviceMessageWindowCloseService ?? throw new ArgumentNullException(nameof(deviceMessageWindowCloseService));
            _loadDeviceSynchronizationSettingsService = loadDeviceSynchronizationSettingsService ?? throw new ArgumentNullException(nameof(loadDeviceSynchronizationSettingsService));
            _loadAlgoCommonSettingsService = loadAlgoCommonSettingsService ?? throw new ArgumentNullException(nameof(loadAlgoCommonSettingsService));
            _dumpFlashDataService = dumpFlashDataService ?? throw new ArgumentNullException(nameof(dumpFlashDataService));
            _deviceCommandExecutionService = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
            _deviceRawDataSerializationService = deviceRawDataSerializationService ?? throw new ArgumentNullException(nameof(deviceRawDataSerializationService));

            // Uses the same logger name as the other services in this namespace.
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        #endregion Construction


        #region IUploadDevicePatientAndTestService

        /// <summary>
        /// Runs the upload as a fixed sequence. Before the data transaction starts, only
        /// serialization failure aborts it. Inside the transaction, only a failed transaction start,
        /// a failed configuration upload or a failed commit returns false. Every other failed step
        /// only adds a partial-sync message and the sequence continues.
        /// </summary>
        public async Task<(bool success, byte[] uploadedRawData)> TryUploadPatientAndTestDataAsync(
            ICommunicationChannelService communicationChannelService,
            IDataExchangeResultSet acquiredUploadConfigurationData,
            AsagDevice asagDevice,
            Guid messageContainerSourceId,
            CancellationToken cancellationToken)
        {
            if (communicationChannelService == null)
                throw new ArgumentNullException(nameof(communicationChannelService));

            if (asagDevice == null)
                throw new ArgumentNullException(nameof(asagDevice));

            // One container is created per call, keyed by messageContainerSourceId. Every soft and
            // hard failure below adds its entry here, and the same id is passed to the speed
            // switch and cleanup services.
            var messageContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerSourceId);

            // The execution service takes the channel as a property rather than as a call
            // argument, so it is assigned before any device step runs.
            _deviceCommandExecutionService.CommunicationChannelService = communicationChannelService;

            // Both settings are loaded on every call and outside the try block. A failing load
            // therefore propagates to the caller instead of returning (false, null).
            var asagDeviceSynchronizationSettings = _loadDeviceSynchronizationSettingsService.Load();
            var deviceCommonConfiguration = _loadAlgoCommonSettingsService.Load();

            //Serialize device configuration of device, decompress localizations
            byte[] deviceRawData;

            try
            {
                // Serialization combines the device's own localizations and language with the
                // acquired configuration data. It is the only step whose exception is caught here.
                deviceRawData = _deviceRawDataSerializationService.Serialize(asagDevice, acquiredUploadConfigurationData, asagDevice.Localizations, asagDevice.Language);

                // An empty result counts as success with nothing to upload. The method returns
                // (true, empty array) before the speed switch, so no device step runs.
                if (!deviceRawData.Any())
                    return (true, Array.Empty<byte>());
            }
            catch (Exception ex)
            {
                // A serialization exception is logged and reported as (false, null). No message is
                // added to the container, and the communication speed has not yet been changed.
                _logger.Error(ex, "Serializing device patient a test data failed");
                return (false, null);
            }

            // Dumping happens only after a successful, non-empty serialization and before any
            // device step, so the dumped bytes are exactly the ones uploaded later.
            if (asagDeviceSynchronizationSettings.DumpConfigurationFlashData)
                _dumpFlashDataService.Dump(deviceRawData, "config");                                                                        

            // Maximum speed is set before the bulk transfer. Every later return closes the message
            // window and restores default speed first.
            await _switchCommunicationSpeedService.SwitchToMaxSpeedAsync(communicationChannelService, messageContainerSourceId, cancellationToken);

            // The display result is ignored; a failure here neither adds a message nor stops the
            // sequence.
            await _displayDeviceMessageService.TryDisplayMessageAsync(
                communicationChannelService,
                Resources.StringResources.DeviceConfiguration_DeviceUploadMessage,
                cancellationToken);

            // A failed date-time set is a soft failure recorded under
            // PatientAndTestUploadSynchronizationInfo, and the sequence continues to the
            // transaction start.
            if (!await _setDeviceDateService.TrySetCurrentDateTimeAsync(communicationChannelService, cancellationToken))
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.PatientAndTestUploadSynchronizationInfo, Resources.StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedSetDateTimeMessage);

            // Start data transaction
            if (!await _deviceDataTransactionService.StartAsync(communicationChannelService, cancellationToken))
            {
                // Without a transaction the cleanup and upload steps must not run, so this is one
                // of the hard failures.
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationFailed, Resources.StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_CantPrepareTransactionMessage);
                // Before returning, the message window opened above is closed and the channel is
                // restored to default speed. The close result is ignored on this path.
                await _deviceMessageWindowCloseService.TryCloseAsync(communicationChannelService, cancellationToken);
                await _switchCommunicationSpeedService.SwitchToDefaultSpeedAsync(communicationChannelService, messageContainerSourceId, cancellationToken);
                return (false, null);
            }

            // remove all patient data and test data from device
            if (deviceCommonConfiguration.DataDeletionRule == InstrumentDataDeletionRule.AfterSuccessfullDownload)
            {
                // This runs only when DataDeletionRule is AfterSuccessfullDownload; under any
                // other rule, existing records are left untouched before the upload. A failed
                // cleanup is soft and only adds a message.
                if (!await _devicePatientAndTestsCleanupService.TryCleanupAsync(communicationChannelService, messageContainerSourceId, cancellationToken))
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.PatientAndTestUploadSynchronizationInfo, Resources.StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationSynchronizationInfo_FailedToRemovePatientsAndTestsMessage);
            }

            // upload device configuration data as block
            if (!await _flashDataUploadService.TryUploadAsync(communicationChannelService, asagDevice, deviceRawData, cancellationToken))
            {
                // A failed block upload is another hard failure. The transaction is not
                // committed and no raw data is returned.
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationFailed, Resources.StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationFailed_FailedToUploadDeviceConfigMessage);
                // The same close-and-restore sequence as for a failed transaction start, with the
                // close result ignored.
                await _deviceMessageWindowCloseService.TryCloseAsync(communicationChannelService, cancellationToken);
                await _switchCommunicationSpeedService.SwitchToDefaultSpeedAsync(communicationChannelService, messageContainerSourceId, cancellationToken);
                return (false, null);
            }

            // Runs inside the same transaction, after the block upload and before garbage
            // collection and the commit. A failure only adds DeletedFlashRecordTypeFailed, without
            // a text resource.
            if (!await _deleteDuplicateDeviceRecordsService.TryDeleteAsync(communicationChannelService, cancellationToken))
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeletedFlashRecordTypeFailed);

            // Does not matter if the garbage collection fails, continue processing
            if (!await _deviceGarbageCollectorService.TryCollectAsync(communicationChannelService, cancellationToken))
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.GarbageCollectorFailed);

            // A failed commit is a hard failure as well, so the upload is not reported as done
            // and no raw data is returned.
            if (!await _deviceDataTransactionService.CommitAsync(communicationChannelService, cancellationToken))
            {
                // Unlike the earlier hard failures, this entry carries only the category, with no
                // text resource.
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CompletedConfigurationTransactionFailed);
                await _deviceMessageWindowCloseService.TryCloseAsync(communicationChannelService, cancellationToken);
                await _switchCommunicationSpeedService.SwitchToDefaultSpeedAsync(communicationChannelService, messageContainerSourceId, cancellationToken);
                return (false, null);
            }

            // Check cancel again. Ensure that the message window is closedd.
            cancellationToken.ThrowIfCancellationRequested();

            // On the success path a failed window close is a soft failure recorded as
            // CloseMessagePanelFailed, whereas the failure paths ignore the close result.
            if (!await _deviceMessageWindowCloseService.TryCloseAsync(communicationChannelService, cancellationToken))
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.CloseMessagePanelFailed);

            // Default speed is restored after the window is closed and before the success entry is
            // added.
            await _switchCommunicationSpeedService.SwitchToDefaultSpeedAsync(
                communicationChannelService,
                messageContainerSourceId,
                cancellationToken);

            // The success entry is added after the commit even if soft failures were recorded
            // earlier, so the container can hold both kinds of entry.
            messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceConfigurationCompletedSuccessfully, Resources.StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationCompletedSuccessfully_UploadOkMessage);

            // Returns the same array that was dumped and uploaded.
            return (true, deviceRawData);
        }

        #endregion IUploadDevicePatientAndTestService
    }
}
