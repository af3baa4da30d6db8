/*
 * Works out which synchronization steps a connected device may run and returns them as
 * DeviceSynchronizationOption flags. Configure starts from a base set and adds flags by device
 * type. It then removes flags according to the installation check, the wireless flag, the
 * configured tracking system and the license, in that order, and some checks return early and skip
 * the later ones. It also writes the installation check result and its messages onto the device
 * object.
 */
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement;

internal class DeviceSynchronizationOptionsConfigurationService : IConfigureDeviceSynchronizationOptionsService
{
    private readonly IVerifyApplicationHostInformationService _applicationHostInformationVerificationService;
    /// <summary>
    /// Holds the tracking system id from configuration. The Lazy loads it once, on first use, so
    /// the configuration is read only when Configure gets past the early returns.
    /// </summary>
    private readonly Lazy<Guid?> _lazyTrackingSystemId;

    public DeviceSynchronizationOptionsConfigurationService(IVerifyApplicationHostInformationService applicationHostInformationVerificationService,
        ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
    {
        _applicationHostInformationVerificationService = applicationHostInformationVerificationService ?? throw new ArgumentNullException(nameof(applicationHostInformationVerificationService));
        if (loadTrackingSystemConfigurationService == null) throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
        _lazyTrackingSystemId = new Lazy<Guid?>(() => loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId);
    }

    public DeviceSynchronizationOption Configure(AsagDevice device, License deviceLicenseInformation)
    {
        // Every device downloads and uploads patients and tests, takes its configuration and its
        // firmware.
        var resultOptions = DeviceSynchronizationOption.IsFirmwareUpdateAllowed
                            | DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed
                            | DeviceSynchronizationOption.IsPatientAndTestDataUploadAllowed
                            | DeviceSynchronizationOption.IsPatientAndTestDataDownloadAllowed;

        // Only the docking station takes docking station updates, and only the devices with user
        // management lock and unlock their users.
        if (device.DeviceType == (int)DeviceType.QScreen)
            resultOptions |= DeviceSynchronizationOption.IsDockingStationUploadAllowed;
        if (device.DeviceType == (int)DeviceType.QScreen || device.DeviceType == (int)DeviceType.Algo7I)
            resultOptions |= DeviceSynchronizationOption.IsLockUnlockUsersSupported;

        // The device properties below are set before the Failure check, so they are updated even
        // when every option is cleared.
        var applicationHostVerificationResult = _applicationHostInformationVerificationService.IsSameInstallationAsLocal(device);
        device.IsFromSameConfigurationSource = applicationHostVerificationResult.Item1 == ApplicationHostVerificationResult.Valid;
        // Messages are joined one per line. A null or empty message list leaves the property null.
        device.ConfigurationSourceVerificationMessage = (applicationHostVerificationResult.Item2?.Any() ?? false) == true ? string.Join(Environment.NewLine, applicationHostVerificationResult.Item2) : null;

        // When the installation can't be verified, every option is cleared, including the ones set
        // by type.
        if (applicationHostVerificationResult.Item1 == ApplicationHostVerificationResult.Failure)
        {
            resultOptions = DeviceSynchronizationOption.None;
            return resultOptions;
        }

        // A device configured by another installation keeps that configuration.
        if (applicationHostVerificationResult.Item1 is ApplicationHostVerificationResult.ForeignApplication
            or ApplicationHostVerificationResult.DifferentDataLinking or ApplicationHostVerificationResult.DifferentDataStore)
            resultOptions &= ~DeviceSynchronizationOption.IsDeviceConfigurationUploadAllowed;

        // Wireless devices lose user lock and unlock and return here, skipping the tracking system
        // and license checks, so their data transfer flags stay as set above.
        if (device.IsPathTrackWirelessDevice == true)
        {
            resultOptions &= ~DeviceSynchronizationOption.IsLockUnlockUsersSupported;
            return resultOptions;
        }

        // The tracking system manages the patients, so none are uploaded to the device.
        if (_lazyTrackingSystemId.Value == Signatures.TrackingSystemPrisariaUk)
        {
            resultOptions &= ~DeviceSynchronizationOption.IsPatientDataUploadAllowed;
        }

        // A null license counts as having no communication license. For example, a non-wireless
        // QScreen with a Valid check and no license, assuming the tracking system step removes
        // nothing, ends with firmware update, configuration upload, docking station upload and
        // user lock and unlock, but no patient and test data transfer.
        if (deviceLicenseInformation?.HasCommunicationLicense != true)
        {
            resultOptions &= ~DeviceSynchronizationOption.IsPatientAndTestDataDownloadAllowed;
            resultOptions &= ~DeviceSynchronizationOption.IsPatientAndTestDataUploadAllowed;
        }

        return resultOptions;
    }
}
