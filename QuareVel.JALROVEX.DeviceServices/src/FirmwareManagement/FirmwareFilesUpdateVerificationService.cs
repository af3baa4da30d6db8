/*
 * Decides whether a firmware package's additional files must be written to a device by checking
 * them against the device storage's file list. Each named package file is looked up by name,
 * ignoring case. A missing file, or a hash mismatch when the sync settings enable hash comparison,
 * makes an update available. The first such finding adds one message to the sync context's message
 * container and stops the scan. The force flag returns true without comparing, but only when the
 * package has additional files.
 */
using System;
using System.Linq;

using QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;
using QuareVel.JALROVEX.DeviceServices.Resources;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Model.FileSystem;

namespace QuareVel.JALROVEX.DeviceServices.FirmwareManagement
{
    internal class FirmwareFilesUpdateVerificationService : IVerifyAdditionalFirmwareFilesUpdateService
    {
        #region Fields

        /// <summary>
        /// Creates the message containers that receive the missing-file and checksum-mismatch
        /// messages.
        /// </summary>
        private readonly IMessagingContainerManagerService _messagingContainerManager;

        #endregion Fields



        #region Constructors

        public FirmwareFilesUpdateVerificationService(IMessagingContainerManagerService messagingContainerManager)
        {
            _messagingContainerManager = messagingContainerManager ?? throw new ArgumentNullException("messagingContainerManager");
        }

        #endregion Constructors



        #region IVerifyAdditionalFirmwareFilesUpdateService implementation

        /// <summary>
        /// Checks if there's an aditional firmware file that needs to be updated
        /// </summary>
        /// <param name="asagDeviceSynchronizationContext">the sync context of a particular device</param>
        /// <param name="deviceStorage">the device storage, containing the file system</param>
        /// <param name="firmwarePackage">the firmware package which contain the file system files</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public bool IsAdditionalFirmwareFileUpdateAvailable
        (
            IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext,
            DeviceStorage deviceStorage,
            FirmwarePackage firmwarePackage
        )
        {
            if (deviceStorage == null)
                throw new ArgumentNullException(nameof(deviceStorage));

            if (firmwarePackage == null)
                throw new ArgumentNullException(nameof(firmwarePackage));

            // The context is not null-checked and is read here first, so callers must pass a
            // non-null context whose synchronization settings are set.
            var messageService = _messagingContainerManager.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(asagDeviceSynchronizationContext.MessageServiceContainerId);

            var additionalFirmwarePackageFiles = firmwarePackage.AdditionalFiles;

            if (additionalFirmwarePackageFiles == null || !additionalFirmwarePackageFiles.Any())
                return false;

            if (asagDeviceSynchronizationContext.DeviceSynchronizationSettings.ForceUpdateFirmwareAdditionalFiles == true)
                return true;

            var isUpdateAvailable = false;

            foreach (var additionalFirmwarePackageFile in firmwarePackage.AdditionalFiles)
            {
                // Entries with a blank name are skipped, since there is no file name to match.
                if (!string.IsNullOrWhiteSpace(additionalFirmwarePackageFile.Key))
                {
                    // If the storage has no file list, the lookup yields null and the file counts
                    // as missing.
                    var deviceStorageEntry = deviceStorage?.Files?.FirstOrDefault(f => string.Compare(f?.FileName, additionalFirmwarePackageFile.Key, StringComparison.OrdinalIgnoreCase) == 0);

                    if (deviceStorageEntry == null)
                    {
                        isUpdateAvailable = true;
                        messageService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareAdditionalFileMissing, additionalFirmwarePackageFile.Key ?? "");
                        break;
                    }

                    // A device file without a hash compares as an empty array, so any non-null
                    // package hash, for example one of two bytes, mismatches and reports an
                    // update.
                    var deviceFileChecksum = deviceStorageEntry.FileHash ?? Array.Empty<byte>();

                    var firmwareFileChecksum = additionalFirmwarePackageFile.Value.Item1;

                    // With hash comparison turned off, or no hash in the package, a file that is
                    // present is taken as up to date.
                    if (asagDeviceSynchronizationContext.DeviceSynchronizationSettings.ComputeFirmwareAdditionalFilesHash && firmwareFileChecksum != null && !firmwareFileChecksum.SequenceEqual(deviceFileChecksum))
                    {
                        isUpdateAvailable = true;
                        messageService.Add(JalrovexDeviceDataSynchronizationCategory.FirmwareAdditionalFileChecksumMismatch, StringResources.FirmwareFilesUpdateVerificationService_AdditionalFileChecksumMismatch + " " + additionalFirmwarePackageFile.Key);
                        break;
                    }
                }
            }

            // False here means every named file exists on the device and, where compared, its hash
            // matches.
            return isUpdateAvailable;
        }
        #endregion IVerifyAdditionalFirmwareFilesUpdateService implementation
    }
}
