using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.JALROVEX.Services.Contracts.ApplicationManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.JALROVEX.DeviceServices.DeviceManagement;

/// <summary>
/// Works out which synchronization steps run for a device from its type, whether it comes from this
/// installation, the tracking system and its licence.
/// </summary>
internal class DeviceSynchronizationOptionsConfigurationService : IConfigureDeviceSynchronizationOptionsService
{
    private readonly IVerifyApplicationHostInformationService _applicationHostInformationVerificationService;
    private readonly Lazy<Guid?> _lazyTrackingSystemId;

    public DeviceSynchronizationOptionsConfigurationService(IVerifyApplicationHostInformationService applicationHostInformationVerificationService,
        ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
    {
        _applicationHostInformationVerificationService = applicationHostInformationVerificationService ?? throw new ArgumentNullException(nameof(applicationHostInformationVerificationService));
        if (loadTrackingSystemConfigurationService == null) throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
        // The tracking configuration is loaded only the first time it is needed, then kept for the
        // life of this service.
        _lazyTrackingSystemId = new Lazy<Guid?>(() => loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId);
    }

    /// <summary>
    /// Also writes the configuration-source result and message onto the device as a side effect,
    /// even when the result is None.
    /// </summary>
    public DeviceSynchronizationOption Configure(JalrovexDevice device, License deviceLicenseInformation)
    {
        var resultOptions = DeviceSynchronizationOption.None;
        resultOptions |= DeviceSynchronizationOption.UpdateDeviceInformation;
        resultOptions |= DeviceSynchronizationOption.CleanAndFillFlash;
        resultOptions |= DeviceSynchronizationOption.SimulateSensorData;
        resultOptions |= DeviceSynchronizationOption.SetMovingDirectionUsingLocation;

        // Removing a flag that is not set has no effect, so the order of these type checks does
        // not matter.
        if (device.DeviceType == (int)JalrovexDeviceType.ReportOverFlash)
            resultOptions &= ~DeviceSynchronizationOption.SetMovingDirectionUsingLocation;
        if (device.DeviceType == (int)JalrovexDeviceType.Scenario) resultOptions |= DeviceSynchronizationOption.JalrovexScenarioChecks;

        // Only these device types get RecordingAndStorage.
        if (device.DeviceType == (int)JalrovexDeviceType.P3Prime ||
            device.DeviceType == (int)JalrovexDeviceType.P3PrimeGen2 ||
            device.DeviceType == (int)JalrovexDeviceType.P3PrimeAlc ||
            device.DeviceType == (int)JalrovexDeviceType.P3PrimeRestraint ||
            device.DeviceType == (int)JalrovexDeviceType.P3PrimeGen2Alc ||
            device.DeviceType == (int)JalrovexDeviceType.P3PrimeGen2Restraint ||
            device.DeviceType == (int)JalrovexDeviceType.PrintCorsetLevel ||
            device.DeviceType == (int)JalrovexDeviceType.PrintCorsetLevelCalibrate ||
            device.DeviceType == (int)JalrovexDeviceType.PrimeFlexWithInclinationSensor ||
            device.DeviceType == (int)JalrovexDeviceType.PrimeFlexExtended)
        {
            resultOptions |= DeviceSynchronizationOption.RecordingAndStorage;
        }

        var applicationHostVerificationResult = _applicationHostInformationVerificationService.IsSameInstallationAsLocal(device);
        device.IsFromSameConfigurationSource = applicationHostVerificationResult.Item1 == ApplicationHostVerificationResult.HostIsSource;
        // Several verification messages are joined with one line break between each; a null or
        // empty list leaves the message null.
        device.ConfigurationSourceVerificationMessage = (applicationHostVerificationResult.Item2?.Any() ?? false) == true ? string.Join(Environment.NewLine, applicationHostVerificationResult.Item2) : null;

        // When the host is the target location, every option is cleared, including the ones set by
        // type.
        if (applicationHostVerificationResult.Item1 == ApplicationHostVerificationResult.HostIsTargetLocation)
        {
            resultOptions = DeviceSynchronizationOption.None;
            return resultOptions;
        }

        // Wireless devices return early, so the tracking-system and licence checks below never
        // apply to them.
        if (device.IsPathTrackWirelessDevice == true)
        {
            resultOptions &= ~DeviceSynchronizationOption.VerifyDeviceReadiness;
            resultOptions &= ~DeviceSynchronizationOption.SetMovingDirectionUsingLocation;
            resultOptions &= ~DeviceSynchronizationOption.ForwardDataToWebTracking;
            resultOptions &= ~DeviceSynchronizationOption.JalrovexScenarioChecks;
            return resultOptions;
        }

        if (_lazyTrackingSystemId.Value == Signatures.TrackingSystemPrisariaUk)
        {
            resultOptions &= ~DeviceSynchronizationOption.ForwardDataToWebTracking;
        }

        // A null licence counts the same as having no communication licence.
        if (deviceLicenseInformation?.HasCommunicationLicense != true)
        {
            resultOptions &= ~DeviceSynchronizationOption.JalrovexScenarioChecks;
            resultOptions &= ~DeviceSynchronizationOption.SetMovingDirectionUsingLocation;
        }

        return resultOptions;
    }
}
