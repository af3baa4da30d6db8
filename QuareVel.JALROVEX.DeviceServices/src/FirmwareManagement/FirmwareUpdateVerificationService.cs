using System;

using QuareVel.JALROVEX.DeviceServices.Contracts.FirmwareManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Model.Firmwares;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;


namespace QuareVel.JALROVEX.DeviceServices.FirmwareManagement
{
    /// <summary>
    /// Represents a service responsible for verifying whether a device's firmware update is available.
    /// Implements the <see cref="IVerifyDeviceFirmwareUpdateService"/> contract to provide functionality
    /// for checking firmware update availability in the device synchronization context.
    /// </summary>
    internal class FirmwareUpdateVerificationService
        : IVerifyDeviceFirmwareUpdateService
    {
        #region Fields

        private readonly IVerifyAdditionalFirmwareFilesUpdateService _additionalFirmwareFileUpdateVerificationService;

        #endregion Fields



        #region Constructors
        /// <summary>
        /// Checks in priority order: forced update, urgent build, newer build, then additional
        /// files.
        /// </summary>
        public FirmwareUpdateVerificationService(IVerifyAdditionalFirmwareFilesUpdateService additionalFirmwareFileUpdateVerificationService)
        {
            _additionalFirmwareFileUpdateVerificationService = additionalFirmwareFileUpdateVerificationService ?? throw new ArgumentNullException("additionalFirmwareFileUpdateVerificationService");
        }

        #endregion Constructors



        #region IVerifyDeviceFirmwareUpdateService implementation

        /// <summary>
        /// Determines whether a firmware update is available for the specified device
        /// by comparing the firmware package information with the device's synchronization context.
        /// </summary>
        /// <param name="asagDeviceSynchronizationContext">Contains the device information and synchronization settings.</param>
        /// <param name="deviceStorage">the device file system</param>
        /// <param name="firmwarePackage">information about the device firmware update image</param>
        /// <returns>the kind of firmware update that is available, or none</returns>
        /// <exception cref="ArgumentNullException">Thrown when the synchronization context is null.</exception>
        public FirmwareUpdateAvailability IsUpdateAvailable
        (
            IAsagDeviceSynchronizationContext asagDeviceSynchronizationContext,
            DeviceStorage deviceStorage,
            FirmwarePackage firmwarePackage
        )
        {
            if (asagDeviceSynchronizationContext == null)
                throw new ArgumentNullException("asagDeviceSynchronizationContext");

            // A missing package or a device that is not an AsagDevice means no update, with no
            // error.
            if (firmwarePackage == null)
                return FirmwareUpdateAvailability.NoFirmwareUpdateAvailable;

            if (!(asagDeviceSynchronizationContext.Device is AsagDevice asagDevice))
                return FirmwareUpdateAvailability.NoFirmwareUpdateAvailable;

            // Forcing only the additional files still gives DeviceFirmware, so a full update is
            // chosen instead of a files-only one.
            if (asagDeviceSynchronizationContext.DeviceSynchronizationSettings.ForceUpdateFirmware || asagDeviceSynchronizationContext.DeviceSynchronizationSettings.ForceUpdateFirmwareAdditionalFiles)
                return FirmwareUpdateAvailability.NewFirmwareAvailable;

            // UrgentBelow is checked before BuildNumber. For example, with UrgentBelow 120,
            // BuildNumber 130 and device build 110, the result is ForcedDeviceFirmware.
            if (firmwarePackage.UrgentBelow > asagDevice.FirmwareBuild)
                return FirmwareUpdateAvailability.UrgentFirmwareUpdateRequired;

            if (firmwarePackage.BuildNumber > asagDevice.FirmwareBuild)
                return FirmwareUpdateAvailability.NewFirmwareAvailable;

            // Without storage information the file check is skipped, so FileSystemFilesFirmware is
            // only returned when storage is known.
            if (deviceStorage != null)
            {
                var isAdditionalFirmwareUpdateAvailable = _additionalFirmwareFileUpdateVerificationService.IsAdditionalFirmwareFileUpdateAvailable(asagDeviceSynchronizationContext, deviceStorage, firmwarePackage);

                if (isAdditionalFirmwareUpdateAvailable == true)
                    return FirmwareUpdateAvailability.UpdatedAdditionalContentAvailable;
            }

            return FirmwareUpdateAvailability.NoFirmwareUpdateAvailable;
        }
        #endregion IVerifyDeviceFirmwareUpdateService implementation
    }
}
