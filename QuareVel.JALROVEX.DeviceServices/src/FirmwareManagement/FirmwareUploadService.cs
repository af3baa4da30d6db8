/*
 * Updates a connected device's firmware and its extra firmware files over the communication
 * channel taken from the synchronization context, reports each outcome to a message container and
 * returns a DeviceErrorCode. UploadAsync first queries the device and refuses to start on low
 * battery without power. It then copies changed extra files and sends the firmware image as a
 * block-wise device command when the device build is older or an update is forced. Afterwards it
 * restores the communication speed, pings the device after a firmware upload and compares the
 * build the device reports with the package build. The command execution service is handed the
 * channel at the start of each call, so the commands it runs here go over that channel.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Services;
using QuareVel.JALROVEX.DeviceServices.Contracts.Core;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;
using QuareVel.JALROVEX.DeviceServices.Contracts.MessageManagement;
using QuareVel.JALROVEX.DeviceServices.Model;
using QuareVel.JALROVEX.DeviceServices.Resources;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.Diagnostic;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;

#endregion

namespace QuareVel.JALROVEX.DeviceServices.FirmwareManagement
{
    /// <summary>
    /// Service which encapsulates the steps to update the device firmware.
    /// </summary>
    internal class FirmwareUploadService : IUploadFirmwareService
    {
        #region Fields

        /// <summary>
        /// Runs the transfer-dialog and firmware commands; UploadAsync assigns its
        /// CommunicationChannelService before using it.
        /// </summary>
        private readonly IDeviceCommandExecutionService                                        _deviceCommandExecutionService;
        /// <summary>
        /// Raises the link speed before the transfers and lowers it again afterwards.
        /// </summary>
        private readonly ISwitchCommunicationSpeedService                                      _switchSpeedService;
        private readonly IPingDeviceService                                                    _devicePingService;
        private readonly ICopyDeviceFileService                                                _deviceFileCopyService;
        private readonly IDisplayDeviceMessageService                                          _displayDeviceMessageService;
        private readonly IProvideDeviceInformationService                                      _deviceInformationService;
        private readonly IRebootDeviceService                                                  _rebootDeviceService;
        /// <summary>
        /// Creates the message container, keyed by the context's container id, that receives the
        /// status messages of an upload.
        /// </summary>
        private readonly QuareVel.Messaging.Contracts.Services.IMessagingContainerManagerService              _containerManagerService;
        private readonly IConvertPcToFlashDataValueService                                     _convertPcFlashDataValueService;
        /// <summary>
        /// Loaded during the firmware step for MaxFlashDataWritingTimeoutMs, which caps the
        /// last-acknowledge timeout.
        /// </summary>
        private readonly ILoadConfigurationService<AsagDeviceSynchronizationSettings>          _loadDeviceSynchronizationSettingsService;
        /// <summary>
        /// Loaded during the firmware step for DeviceProcessingHeartbeatBufferMs, which is added to
        /// the device's busy heartbeat interval.
        /// </summary>
        private readonly ILoadConfigurationService<DeviceCommandExecutionConfiguration>        _loadDeviceCommandExecutionConfigurationService;

        /// <summary>
        /// Minimum required Battery level to perform Firmware Update (if device isn't charging).
        /// </summary>
        private const int MinimumBatteryLoadPercent = 10;

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FirmwareUploadService(IDeviceCommandExecutionService deviceCommandExecutionService,
            ISwitchCommunicationSpeedService switchSpeedService,
            IPingDeviceService devicePingService,
            ICopyDeviceFileService deviceFileCopyService,
            IDisplayDeviceMessageService displayDeviceMessageService,
            IProvideDeviceInformationService deviceInformationService,
            IRebootDeviceService rebootDeviceService,
            IConvertPcToFlashDataValueService convertPcFlashDataValueService,
            QuareVel.Messaging.Contracts.Services.IMessagingContainerManagerService    containerManagerService,
            ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService,
            ILoadConfigurationService<DeviceCommandExecutionConfiguration> loadDeviceCommandExecutionConfigurationService)
        {
            // Every dependency is required; a null argument throws here, so UploadAsync does not
            // check them again.
            _deviceCommandExecutionService                 = deviceCommandExecutionService ?? throw new ArgumentNullException(nameof(deviceCommandExecutionService));
            _switchSpeedService                            = switchSpeedService            ?? throw new ArgumentNullException(nameof(switchSpeedService));
            _devicePingService                             = devicePingService             ?? throw new ArgumentNullException(nameof(devicePingService));
            _deviceFileCopyService                         = deviceFileCopyService         ?? throw new ArgumentNullException(nameof(deviceFileCopyService));
            _displayDeviceMessageService                   = displayDeviceMessageService   ?? throw new ArgumentNullException(nameof(displayDeviceMessageService));
            _deviceInformationService                      = deviceInformationService      ?? throw new ArgumentNullException(nameof(deviceInformationService));
            _rebootDeviceService                           = rebootDeviceService           ?? throw new ArgumentNullException(nameof(rebootDeviceService));
            _convertPcFlashDataValueService                = convertPcFlashDataValueService   ?? throw new ArgumentNullException(nameof(convertPcFlashDataValueService));
            _containerManagerService                       = containerManagerService          ?? throw new ArgumentNullException(nameof(containerManagerService));
            
            _loadDeviceSynchronizationSettingsService      = loadDeviceSynchronizationSettingsService ?? throw new ArgumentNullException(nameof(loadDeviceSynchronizationSettingsService));
            _loadDeviceCommandExecutionConfigurationService = loadDeviceCommandExecutionConfigurationService ?? throw new ArgumentNullException(nameof(loadDeviceCommandExecutionConfigurationService));
        }

        #endregion
        
        #region IUploadFirmwareService

        /// <inheritdoc />
        public async Task<DeviceErrorCode> UploadAsync(IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext,
            FirmwarePackage     firmwarePackage,
            DeviceStorage       deviceStorageInformation,
            CancellationToken   cancellationToken)
        {
            // deviceStorageInformation may be null; the file comparison below then treats each
            // extra file as missing on the device.
            if (asagDeviceSynchronizationContext == null) throw new ArgumentNullException(nameof(asagDeviceSynchronizationContext));
            if (firmwarePackage == null)                  throw new ArgumentNullException(nameof(firmwarePackage));

            // Passed to the ping after a firmware upload as its minimum boot time and maximum echo
            // reception time, in milliseconds.
            const int MinPingBootTimeMs      = 360;
            const int MaxPingEchoReceptionMs = 1000;

            // Block size given to the firmware command, so the image is sent in pieces of this
            // many bytes.
            const ushort TransmissionPackageSize = 38528;

            // Every device call below goes over this channel, so nothing can run without it.
            if (asagDeviceSynchronizationContext.CommunicationChannelService == null)
            {
                throw new InvalidOperationException("Synchronization context doesn't contain a communication channel.");
            }

            // Must be set before the two ExecuteAsync calls below, which use the service's channel
            // rather than taking one as an argument.
            _deviceCommandExecutionService.CommunicationChannelService = asagDeviceSynchronizationContext.CommunicationChannelService;

            var messagingService  = _containerManagerService.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(asagDeviceSynchronizationContext.MessageServiceContainerId);
            // Shared text for the later failure, issue and success messages, built from a label,
            // the build number, the language pack and a short date.
            var firmwareBuildInfo = $"{ StringResources.FirmwareUploadService_FirmwareBuildInfo } {firmwarePackage.BuildNumber} - {firmwarePackage.LanguagePack}, {firmwarePackage.Date:d}";

            // Item1 is the device information and Item2 the error code of the query; the battery
            // check, the build comparison and the timeout calculation all read this first result.
            var deviceInformationResult = await _deviceInformationService.TryGetAsync(asagDeviceSynchronizationContext.CommunicationChannelService, cancellationToken);

            if((deviceInformationResult == null) || (deviceInformationResult.Item2 != DeviceErrorCode.None))
            {
                messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateFailed,
                                     StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_QueryDeviceInfoFailedMessage);

                // A null result gives CommonError; otherwise the query's own error code is passed
                // back.
                return deviceInformationResult?.Item2 ?? DeviceErrorCode.CommonError;
            }

            var deviceInformation = deviceInformationResult.Item1;

            // With an unknown battery level or power state the lifted comparisons are false, so
            // the update goes ahead; it is refused only when the level is known to be below 10 and
            // power is known to be disconnected. Example: 8 percent on battery returns
            // FirmwareUpdateAvailableButInsufficientDevicePower, 8 percent while charging
            // continues, and 10 percent on battery continues.
            var batteryLoadInPercent = (int?)deviceInformation?.BatteryLoadInPercent;
            if((batteryLoadInPercent < MinimumBatteryLoadPercent) && (deviceInformation?.IsPowerConnected == false))
            {
                messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateFailed,
                                     StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_InsufficientPowerToInstallMessage);

                return DeviceErrorCode.FirmwareUpdateAvailableButInsufficientDevicePower;
            }

            // The result of this display call is not checked, so a failure to show the message
            // does not stop the update.
            await _displayDeviceMessageService.TryDisplayMessageAsync(asagDeviceSynchronizationContext.CommunicationChannelService,
                                                                      StringResources.DeviceCofniguration_ExecutingFirmwareUpdate,
                                                                      cancellationToken);

            // Maps a device file name to the file content for each extra file that must be
            // written; the indexer assignment keeps one entry per name.
            var firmwareAdditionalFilesUpdateMap = new Dictionary<string, byte[]>();

            if (firmwarePackage.AdditionalFiles?.Any() == true)
            {
                //Iterate over all firmware payload files in the firmware package and compare the entries with device entries
                //based on the provided hash value in the firmware package.
                foreach (var firmwarePackageFile in firmwarePackage.AdditionalFiles)
                {
                    // Each package entry holds the hash in Value.Item1 and the content in
                    // Value.Item2; entries without a name or without content are never copied.
                    if (string.IsNullOrWhiteSpace(firmwarePackageFile.Key))
                    {
                        continue;
                    }

                    if (firmwarePackageFile.Value.Item2?.Any() != true)
                    {
                        continue;
                    }

                    // Forcing skips the comparison with the device, so every named, non-empty file
                    // is queued.
                    if (asagDeviceSynchronizationContext.DeviceSynchronizationSettings.ForceUpdateFirmwareAdditionalFiles)
                    {
                        firmwareAdditionalFilesUpdateMap[firmwarePackageFile.Key] = firmwarePackageFile.Value.Item2;

                        continue;
                    }

                    // Names are matched ignoring case, so "FONT.BIN" on the device matches
                    // "font.bin" in the package.
                    var existingFileInformation = deviceStorageInformation?.Files?.FirstOrDefault(edf => string.Compare(edf?.FileName, firmwarePackageFile.Key, StringComparison.OrdinalIgnoreCase) == 0);
                    if (existingFileInformation == null)
                    {
                        firmwareAdditionalFilesUpdateMap[firmwarePackageFile.Key] = firmwarePackageFile.Value.Item2;
                    }
                    else
                    {
                        // A device file without a hash is left as it is. So is one whose package
                        // hash is null, because the null-conditional comparison then yields null
                        // rather than false; a file is queued only when both hashes are present
                        // and differ.
                        if (existingFileInformation.FileHash?.Any() == true)
                        {
                            if(firmwarePackageFile.Value.Item1?.SequenceEqual(existingFileInformation.FileHash) == false)
                                firmwareAdditionalFilesUpdateMap[firmwarePackageFile.Key] = firmwarePackageFile.Value.Item2;
                        }
                    }
                }
            }

            //Switch the communication speed because the transmission time has an impact on heartbeat signals.
            await _switchSpeedService.SwitchToMaxSpeedAsync(asagDeviceSynchronizationContext.CommunicationChannelService, asagDeviceSynchronizationContext.MessageServiceContainerId, cancellationToken);

            // Set by the file step: the number of files copied and whether at least one was, which
            // later decides whether a reboot is needed.
            var firmwareFileUploadHasBeenNeeded = false;
            var firmwareFileUploadCounter = 0;


            if (firmwareAdditionalFilesUpdateMap.Any()) //Execute additional firmware files upload in case the firmware files map was filled with entries in the previous step.
            {
                var success = true;

                // A failed copy does not stop the loop; the remaining files are still tried and
                // each failure gets its own message.
                foreach (var firmwareFile           in    firmwareAdditionalFilesUpdateMap)
                {
                    if(string.IsNullOrWhiteSpace(firmwareFile.Key) || firmwareFile.Value == null || firmwareFile.Value?.Length == 0) continue;

                    // The last argument is the progress text, the update message followed by the
                    // file name.
                    var result = await _deviceFileCopyService.TryCopyToDeviceAsync(asagDeviceSynchronizationContext.CommunicationChannelService,
                                                                                   firmwareFile.Key,
                                                                                   firmwareFile.Value ?? Array.Empty<byte>(),
                                                                                   $"{StringResources.DeviceCofniguration_UpdateFirmwareFilesMessage} {firmwareFile.Key}",
                                                                                   cancellationToken);

                    if (!result)
                    {
                        success = false;

                        messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateFailed,
                            string.Format(StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_FileUploadFailedMessage, firmwareFile.Key));
                    }
                    else
                    {
                        firmwareFileUploadCounter++;
                    }
                }

                // Example: three files queued, two copied and one failed give a counter of 2 and a
                // summary of 2 files, followed by the early return below.
                firmwareFileUploadHasBeenNeeded = firmwareFileUploadCounter > 0;

                if(firmwareFileUploadHasBeenNeeded)
                {
                    messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateInfo, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdate_FirmwareFilesCopiedSummary, firmwareFileUploadCounter));
                                     
                }

                // Any failed copy ends the call here with CopyAdditionalFirmwareFileError, before
                // the firmware image is sent and before any reboot.
                if (!success)
                {
                    messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateCompletedWithIssues,
                                         string.Format(StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_NotAllFilesCopiedMessage, firmwareBuildInfo));

                    return DeviceErrorCode.CopyAdditionalFirmwareFileError;
                }
            }

            var firmwareUploaded = false;

            // Example: device build 120 and package build 125 need an upload; an equal or newer
            // device build is uploaded over only when ForceUpdateFirmware is set.
            var firmwareUploadHasBeenNeeded = (deviceInformation == null) ||
                                                  (deviceInformation.FirmwareBuild < firmwarePackage.BuildNumber)               ||
                                                   asagDeviceSynchronizationContext.DeviceSynchronizationSettings.ForceUpdateFirmware;

            if (firmwareUploadHasBeenNeeded)
            {
                var transferDialogCommand = DeviceCommands.SetInstrumentTransferDialogMessage;
                // The dialog text is converted to the device's string format; a null conversion
                // sends an empty payload instead of failing.
                transferDialogCommand.DeviceRawDataPayLoad = _convertPcFlashDataValueService.GetByteArray(DataExchange.Model.DataExchangeDataType.String, StringResources.DeviceCofniguration_UpdateFirmwareMessage)?.ToList() ?? new List<byte>();

                await _deviceCommandExecutionService.ExecuteAsync(transferDialogCommand, cancellationToken);

                var deviceSynchronizationSettings = _loadDeviceSynchronizationSettingsService.Load();
                // A setting of zero or less falls back to 10000 ms.
                var lastAckTimeout = deviceSynchronizationSettings.MaxFlashDataWritingTimeoutMs > 0 ? deviceSynchronizationSettings.MaxFlashDataWritingTimeoutMs : 10000;
                var deviceCommandExecutionConfiguration = _loadDeviceCommandExecutionConfigurationService.Load();

                var busyTimeout = 0;
                if(deviceInformation.BusyHeartBeatsInMs.HasValue)
                {
                    // Stays 0 when the device reports no busy heartbeat interval, so it then has
                    // no effect on the maximum below.
                    busyTimeout = deviceInformation.BusyHeartBeatsInMs.Value + deviceCommandExecutionConfiguration.DeviceProcessingHeartbeatBufferMs;
                }

                if (firmwarePackage.Firmware?.Length > 0)
                {
                    // The timeout grows with image size, is raised to at least busyTimeout and is
                    // then capped by lastAckTimeout. Example: a 1,000,000-byte image gives 15258,
                    // busyTimeout 5000 keeps 15258, and a 10000 cap yields 10000; a 300,000-byte
                    // image gives 4577, which is raised to 5000. Without an image the cap stays
                    // unchanged.
                    var timeout = (int) (firmwarePackage.Firmware.Length / 65.536);
                    timeout = Math.Max(timeout, busyTimeout);
                    lastAckTimeout = Math.Min(lastAckTimeout, timeout);
                }

                // The command object comes from DeviceCommands and is configured here with up to 2
                // retransmissions per package, the computed last-acknowledge timeout, the whole
                // image as payload and the fixed block size.
                var deviceCommand = DeviceCommands.UpdateInstrumentFirmware;
                deviceCommand.MaximumNumberOfPackageRetransmissions = 2;
                deviceCommand.LastAcknowledgeTimeout                = lastAckTimeout;
                deviceCommand.DeviceRawDataPayLoad = firmwarePackage.Firmware?.ToList() ?? new List<byte>();
                deviceCommand.BlockSize = TransmissionPackageSize;

                await _deviceCommandExecutionService.ExecuteAsync(deviceCommand, cancellationToken);

                // Any state other than Performed counts as a failed upload, which later returns
                // FirmwareUpdateFailed.
                if (deviceCommand.ExecutionState == DeviceCommandState.Performed)
                {
                    firmwareUploaded = true;
                }
            }

            var deviceRebooted = false;

            // A reboot is requested only when extra files were copied and the firmware was not
            // uploaded, either because it was not needed or because its upload failed; a
            // successful firmware upload gets no separate reboot here.
            if (!firmwareUploaded && firmwareFileUploadHasBeenNeeded)
            {
                var rebootResult = await _rebootDeviceService.RebootAsync(asagDeviceSynchronizationContext.CommunicationChannelService,
                                                                          asagDeviceSynchronizationContext.MessageServiceContainerId,
                                                                          cancellationToken);

                // Any reboot error code other than None leaves deviceRebooted false, and the speed
                // is then switched back through the switch service.
                deviceRebooted = rebootResult == DeviceErrorCode.None;
            }

            //Switch the communication speed because the transmission time has an impact on heartbeat signals.
            if(firmwareUploaded || deviceRebooted)
            {
                // After an upload or a reboot, only the channel's own Speed is reset to
                // DefaultSpeed, without a switch command to the device.
                asagDeviceSynchronizationContext.CommunicationChannelService.Speed = asagDeviceSynchronizationContext.CommunicationChannelService.DefaultSpeed;
            } 
            else
            {
                await _switchSpeedService.SwitchToDefaultSpeedAsync(asagDeviceSynchronizationContext.CommunicationChannelService, asagDeviceSynchronizationContext.MessageServiceContainerId, cancellationToken);
            }

            // Starts true, so that without a firmware upload the ping check below never fails the
            // call.
            var pingSucceeded = true;

            if (firmwareUploadHasBeenNeeded && firmwareUploaded)
            {
                pingSucceeded = await _devicePingService.CanPingAsync(asagDeviceSynchronizationContext.CommunicationChannelService, MinPingBootTimeMs, MaxPingEchoReceptionMs, cancellationToken);
            }

            //On firmware upload there are different error codes which need to be evaluated.
            if (firmwareUploadHasBeenNeeded && !firmwareUploaded)
            {
                // A failed firmware upload is reported as FirmwareUpdateFailed even when extra
                // files were copied and the device was rebooted.
                messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateFailed,
                                     string.Format(StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateFailed_FirmwareUploadFailedMessage, firmwareBuildInfo));

                return DeviceErrorCode.FirmwareUpdateFailed;
            }

            if (!pingSucceeded)
            {
                // Reached only after a firmware upload whose ping got no answer.
                messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateCompletedWithIssues,
                                     string.Format(StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_NoResponseFromDeviceAfterReboot, firmwareBuildInfo));

                return DeviceErrorCode.NoResponseAfterFirmwareUpdate;
            }

            //Switch the communication speed because the transmission time has an impact on heartbeat signals.
            if(deviceRebooted)
            {
                // This second speed step follows the first: after a reboot only the local Speed is
                // reset. Otherwise the switch service is called, which after an upload without a
                // reboot is its first call and in every other case repeats the call above.
                asagDeviceSynchronizationContext.CommunicationChannelService.Speed = asagDeviceSynchronizationContext.CommunicationChannelService.DefaultSpeed;
            }
            else
            {
                await _switchSpeedService.SwitchToDefaultSpeedAsync(asagDeviceSynchronizationContext.CommunicationChannelService, asagDeviceSynchronizationContext.MessageServiceContainerId, cancellationToken);
            }

            //Finally query the device information (including the firmware build number) and check if it matches the uploaded one's build number.
            //For that matter we use the new communication speed.
            var finalInformationResult = await _deviceInformationService.TryGetAsync(asagDeviceSynchronizationContext.CommunicationChannelService, cancellationToken);

            // The build check runs only after a firmware upload and when the final query succeeds.
            // A failed final query, or no upload at all, still ends in NoError, so a device that
            // already runs a newer build is not flagged.
            if (firmwareUploaded && finalInformationResult is { Item2: DeviceErrorCode.None } && finalInformationResult.Item1.FirmwareBuild != firmwarePackage.BuildNumber)
            {
                // Reports both the package build info and the build the device actually reports.
                messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdateCompletedWithIssues,
                                     string.Format(StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdateCompletedWithIssues_FirmwareUploadedSuccessfullyButDeviceReportsDifferentBuildMessage, firmwareBuildInfo, finalInformationResult.Item1.FirmwareBuild));

                return DeviceErrorCode.FirmwareUpdateFailed;
            }

            // Only a firmware upload gets the success message; a call that copied only files has
            // already reported its summary, and a call with nothing to do adds no message.
            if(firmwareUploaded) messagingService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareUpdatedCompletedSuccessfully, string.Format(StringResources.AsagDeviceDataSynchronizationCategory_FirmwareUpdatedCompletedSuccessfully_CompletedWithNoIssuesMessage, firmwareBuildInfo));

            // Reached when nothing needed updating, when only files were copied, or when an
            // upload's build matched or could not be confirmed.
            return DeviceErrorCode.None;
        }

        #endregion
    }
}
