/*
 * Removes patient and screening-test data from a connected device and reports any failures into a
 * message container instead of throwing. TryCleanupAsync deletes a fixed list of flash record
 * types one type at a time. TryCleanupByPatientIdsAsync deletes records by patient id in batches.
 * It first reads the device information to choose the batch size, then shows a progress message on
 * the device before each batch. Both methods return true even when deletions fail, so callers
 * learn of failures only through the messages added under the given source id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.PatientManagement;
using QuareVel.JALROVEX.DeviceServices.Resources;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.JALROVEX.DeviceServices.PatientManagement
{
    /// <summary>
    /// Builds on separate services for deleting by record type, deleting by id, showing messages on
    /// the device, reading device information and loading synchronization settings.
    /// </summary>
    internal class DevicePatientAndTestsCleanupDeviceService : ICleanupPatientAndTestsService
    {
        #region Properties

        private readonly IDeleteDeviceRecordByTypeService _deleteDeviceRecordByTypeService;
        private readonly IDeleteDeviceRecordByIdService _deleteDeviceRecordByIdService;
        private readonly IDisplayDeviceMessageService _displayDeviceMessageService;
        private readonly IMessagingContainerManagerService _containerManagerService;
        private readonly IProvideDeviceInformationService _deviceInformationService;
        /// <summary>
        /// Supplies CleanupByPatientIdBlockSize, which is read only when the connected device type
        /// and firmware build qualify for batched deletion.
        /// </summary>
        private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings> _loadDeviceSynchronizationSettingsService;

        #endregion


        #region Constructor

        /// <summary>
        /// Every dependency is required, so a null argument throws ArgumentNullException here
        /// rather than failing later during a cleanup.
        /// </summary>
        public DevicePatientAndTestsCleanupDeviceService(IDeleteDeviceRecordByTypeService deleteDeviceRecordByTypeService, IDeleteDeviceRecordByIdService deleteDeviceRecordByIdService, IDisplayDeviceMessageService displayDeviceMessageService, IMessagingContainerManagerService containerManagerService, IProvideDeviceInformationService deviceInformationService, ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService)
        {
            _deleteDeviceRecordByTypeService = deleteDeviceRecordByTypeService ?? throw new ArgumentNullException(nameof(deleteDeviceRecordByTypeService));
            _deleteDeviceRecordByIdService = deleteDeviceRecordByIdService ?? throw new ArgumentNullException(nameof(deleteDeviceRecordByIdService));
            _displayDeviceMessageService = displayDeviceMessageService ?? throw new ArgumentNullException(nameof(displayDeviceMessageService));
            _containerManagerService = containerManagerService ?? throw new ArgumentNullException(nameof(containerManagerService));
            _deviceInformationService = deviceInformationService ?? throw new ArgumentNullException(nameof(deviceInformationService));
            _loadDeviceSynchronizationSettingsService = loadDeviceSynchronizationSettingsService ?? throw new ArgumentNullException(nameof(loadDeviceSynchronizationSettingsService));
        }

        #endregion


        #region Functions

        /// <summary>
        /// Deletes every record type in the list below and always returns true. A failed type does
        /// not stop the loop, so later types are still attempted.
        /// </summary>
        public async Task<bool> TryCleanupAsync(ICommunicationChannelService communicationChannel, Guid messageContainerSourceId, CancellationToken cancellationToken)
        {
            if (communicationChannel == null)
                throw new ArgumentNullException(nameof(communicationChannel));

            // Messages added to this container are grouped under messageContainerSourceId, which
            // is how a caller finds the failures from this run.
            var messageContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerSourceId);

            // The patient records, the records that belong to a patient, and the screening test
            // records.
            var flashRecordsToDelete = new List<FlashDataRecordIdentifier>
                                       {
                                           FlashDataRecordIdentifier.PatientRecord, FlashDataRecordIdentifier.FreeTextCommentRecord, FlashDataRecordIdentifier.PredefinedCommentAssociationRecord, FlashDataRecordIdentifier.RiskIndicatorAssociationRecord, FlashDataRecordIdentifier.PatientStatusRecord, FlashDataRecordIdentifier.PatientScreeningInformation, FlashDataRecordIdentifier.AbrScreeningRecord, FlashDataRecordIdentifier.DpoaeScreeningRecord, FlashDataRecordIdentifier.TeoaeScreeningRecord, FlashDataRecordIdentifier.AlgoAbrRecord
                                       };

            // Types are deleted one after another in list order on the same channel, and each one
            // awaits its own device round trip.
            foreach (var flashRecordIdentifier in flashRecordsToDelete)
            {
                // A false result adds one message that carries the record identifier, and the loop
                // then moves on to the next type.
                if (!await _deleteDeviceRecordByTypeService.TryDeleteAsync(communicationChannel, flashRecordIdentifier, cancellationToken))
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeletedFlashRecordByIdFailed, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_DeletedFlashRecordTypeFailed_ConfigurationRecordTypeDeleteFailedMessage, flashRecordIdentifier));
            }

            return true;
        }

        /// <summary>
        /// Deletes patients by id in blocks sized for the connected device. A failed block is
        /// logged and skipped, and the method still returns true.
        /// </summary>
        public async Task<bool> TryCleanupByPatientIdsAsync(ICommunicationChannelService communicationChannel, IEnumerable<Guid> patientIds, Guid messageContainerSourceId, CancellationToken cancellationToken)
        {
            if (communicationChannel == null)
                throw new ArgumentNullException(nameof(communicationChannel));

            if (patientIds == null)
                throw new ArgumentNullException(nameof(patientIds));

            // Copying the ids to a list enumerates the source only once, which gives a stable
            // Count for the loop bound and for the progress text.
            var patientIdsToDelete = patientIds.ToList();

            var messageContainer = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerSourceId);

            // A null result or any error code other than None adds a communication-error message.
            // Processing still goes on, and the block size then falls back to 1.
            var deviceInformationResult = await _deviceInformationService.TryGetAsync(communicationChannel, cancellationToken);
            if (deviceInformationResult?.Item2 != DeviceErrorCode.None)
                messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeviceCommunicationError, StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_QueryDeviceInfoFailedMessage);
            // The device stays null when the query returned nothing, and each type check below
            // then evaluates to false.
            var device = deviceInformationResult?.Item1;

            // One id per delete call is the default for devices that do not qualify for larger
            // blocks.
            var idsBlockSize = 1;
            // Each check needs both a matching device type and a firmware build at or above that
            // type's threshold. A null device short-circuits to false before FirmwareBuild is
            // read.
            var isAngioMateWithCleanupByPatientIdBlockSize = device?.DeviceType == (int)DeviceType.Algo7I && device.FirmwareBuild >= 12291;
            var isTablettWithCleanupByPatientIdBlockSize = device?.DeviceType == (int)DeviceType.QScreen && device.FirmwareBuild >= 12562;
            var isCompactFlashAdapterWithCleanupByPatientIdBlockSize = (device?.DeviceType == (int)DeviceType.Senti || device?.DeviceType == (int)DeviceType.Sentiero || device?.DeviceType == (int)DeviceType.SentiPlus || device?.DeviceType == (int)DeviceType.SentieroAdvanced || device?.DeviceType == (int)DeviceType.SentieroPlus || device?.DeviceType == (int)DeviceType.SentieroScreen || device?.DeviceType == (int)DeviceType.SentieroTymp || device?.DeviceType == (int)DeviceType.SentieroTympScreen || device?.DeviceType == (int)DeviceType.SentieroAbrScreen) && device.FirmwareBuild >= 12548;
            // Only qualifying devices use the configured block size, and the settings are loaded
            // once per call.
            if (isAngioMateWithCleanupByPatientIdBlockSize || isTablettWithCleanupByPatientIdBlockSize || isCompactFlashAdapterWithCleanupByPatientIdBlockSize)
                idsBlockSize = _loadDeviceSynchronizationSettingsService.Load().CleanupByPatientIdBlockSize;

            // For example, with 5 ids and a block size of 2, batchStart takes the values 0, 2 and
            // 4, so the device receives blocks of 2, 2 and 1 ids.
            for (var batchStart = 0; batchStart < patientIdsToDelete.Count; batchStart += idsBlockSize)
            {
                // The progress text receives the number of ids already processed and the total, so
                // the 5-id example shows 0, 2 and 4 of 5. The result of the display call is
                // ignored.
                await _displayDeviceMessageService.TryDisplayMessageAsync(communicationChannel, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_DeviceConfigurationDeletingPatient_CountMessage, batchStart, patientIdsToDelete.Count), cancellationToken);

                // Skip and Take make a deferred query over the list, and it is enumerated when the
                // delete service reads it. The last block holds only the ids that remain.
                var idCollection = patientIdsToDelete.Skip(batchStart).Take(idsBlockSize);
                // A failed block adds a message whose range text is built from batchStart and
                // batchStart plus the block size.
                if (!await _deleteDeviceRecordByIdService.TryDeleteAsync(communicationChannel, idCollection, cancellationToken))
                    messageContainer.Add(JalrovexDeviceDataSynchronizationCategory.DeletedFlashRecordTypeFailed, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_DeletedFlashRecordIdFailed_ConfigurationRecordIdDeleteFailedMessage, $"{batchStart} - {batchStart + idsBlockSize}"));
            }

            // The result does not reflect failed blocks or a failed device query, which appear
            // only as messages in the container.
            return true;
        }

        #endregion
    }
}
