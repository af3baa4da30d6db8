/*
 * Decides whether a device's docking station needs a software update and installs the latest
 * device firmware, reporting failures into a message container. The constructor checks that every
 * injected service is non-null and then creates the logger. IsDockingStationUpdateRequiredAsync
 * calls the docking station verification service only for one device type. It turns cancellation
 * or any exception into a DeviceSynchronizationFailed summary on the container keyed by the
 * context's MessageServiceContainerId. TryPerformFirmwareUpdateAsync fetches the latest firmware
 * package, uploads it and sets the same failure summary when the upload returns an error code.
 * TryCloseDeviceMessagePanel hands a channel to the close-window service.
 */
namespace QuareVel.JALROVEX.Services.DeviceSynchronization;

using Contracts.DeviceSynchronization;
using Contracts.DeviceSynchronization.Model;
using Device.Communication.Contracts.Discovery;
using Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using Device.Communication.Model;
using System;
using System.Threading;
using System.Threading.Tasks;
using Contracts.DeviceManagement;
using JALROVEX.DeviceServices.Contracts.ConfigurationManagement;
using JALROVEX.DeviceServices.Contracts.Core;
using JALROVEX.DeviceServices.Contracts.DeviceManagement;
using JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;
using JALROVEX.DeviceServices.Contracts.FirmwareManagement;
using JALROVEX.DeviceServices.Contracts.LicenseManagement;
using JALROVEX.DeviceServices.Contracts.MessageManagement;
using JALROVEX.DeviceServices.Contracts.PatientManagement;
using JALROVEX.DockServices.Contracts;
using JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using JALROVEX.Model;
using JALROVEX.Model.DeviceManagement;
using JALROVEX.Model.DeviceSynchronization;
using JALROVEX.Model.FileSystem;
using JALROVEX.Model.Firmwares;
using JALROVEX.Services.Contracts.FirmwareManagement;
using JALROVEX.Services.Model;
using Configuration.Contracts.Services;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using DeviceConfigurationSynchronization.Services;
using Dto;
using Dto.InstrumentManagement;
using InstrumentManagement.Contracts.Model;
using InstrumentManagement.Contracts.Services;
using IoC.Contracts.Services;
using Messaging.Contracts.Services;
using Model;
using JALROVEX.Model.Diagnostic;
using ProgressReport.Contracts.Model;
using Resources;
using Timer.Contracts.Services;
using TrackingManagement.Model;

/**
 * Class representing the synchronization service of the JALROVEX device
 */
internal partial class JalrovexDeviceSynchronizationService : ISynchronizationAsagDeviceService
{
    private const int DeviceMessageCommandPingInterval = 10000;

    #region private fields

    /// <summary>
    /// Assigned last in the constructor from the log factory under Constants.LoggerName; unlike the
    /// service fields below it is not injected directly.
    /// </summary>
    private readonly Logger.Contracts.Services.ILogger _logger;
    /// <summary>
    /// Every service field from here down is readonly, set once by the constructor and non-null
    /// afterwards, so the members use these fields without null checks.
    /// </summary>
    private readonly IVerifyDeviceReadinessService _deviceReadinessVerificationService;
    private readonly IDownloadAllPatientDataService _jalrovexPatientDataDownloadService;
    private readonly IUploadDeviceConfigurationService _jalrovexUploadConfigurationService;
    private readonly IProvideDeviceInformationService _jalrovexDeviceInformationService;
    private readonly IProvideDeviceStorageInformationService _deviceStorageInformationService;
    /// <summary>
    /// UploadAsync returns a DeviceErrorCode; TryPerformFirmwareUpdateAsync counts
    /// DeviceErrorCode.None as success and any other code as failure.
    /// </summary>
    private readonly IUploadFirmwareService _jalrovexFirmwareUploadService;
    private readonly IVerifyDeviceFirmwareUpdateService _jalrovexFirmwareUpdateVerificationService;
    /// <summary>
    /// Consulted only by IsDockingStationUpdateRequiredAsync, and only after the device type
    /// comparison there has passed.
    /// </summary>
    private readonly IProvideDockingStationUpdateVerificationService _jalrovexDockingStationUpdateVerificationService;
    private readonly ISetupCommunicationOptionsService _jalrovexCommunicationOptionsSetupService;
    private readonly IRebootDeviceService _jalrovexDeviceBootService;
    private readonly IProvideCommunicationChannelFactoryService _communicationChannelFactoryService;
    private readonly IStoreDataExchangeResultSetService _storeDataExchangeResultSetService;
    private readonly IAcquireDeviceConfigurationService<IClient> _deviceConfigurationAcquisitionService;
    private readonly IProvideDeviceApplicationPlatformService _deviceApplicationPlatformProviderService;
    private readonly ISynchronizeDockingStationSoftwareSoftware _dockingStationSoftwareSynchronizationService;
    private readonly ILoadInstrumentListService _loadInstrumentService;
    /// <summary>
    /// Addresses message containers by the context's MessageServiceContainerId; the failure paths
    /// here report to it by setting a DeviceSynchronizationFailed summary with its last argument
    /// false.
    /// </summary>
    private readonly IMessagingContainerManagerService _messagingContainerManager;
    /// <summary>
    /// GetLatestAsync may return null, which TryPerformFirmwareUpdateAsync reads as no package to
    /// install rather than as an error.
    /// </summary>
    private readonly IProvideDeviceFirmwareService _deviceFirmwareProviderService;
    private readonly IProvideDeviceDiscoveryService _deviceDiscoveryService;
    private readonly IQueryDeviceLicenseService _deviceLicenseInformationService;
    private readonly IDisplayDeviceMessageService _displayDeviceMessageService;
    /// <summary>
    /// Used by TryCloseDeviceMessagePanel, which passes the caller's channel and token straight
    /// through to it.
    /// </summary>
    private readonly ICloseDeviceMessageWindowService _deviceMessageWindowCloseService;
    private readonly IWatchdogFactoryService _watchDogFactoryService;
    private readonly IUnlockDeviceUserService _unlockDeviceUserService;
    private readonly ITypeResolverService _typeResolverService;
    private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackingSystemConfigurationService;

    #endregion
    #region ctor

    /**
     * Create a new synchronization service instance using the specified input
     */
    public JalrovexDeviceSynchronizationService(Logger.Contracts.Services.ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        IVerifyDeviceReadinessService deviceReadinessVerificationService,
        IDownloadAllPatientDataService jalrovexPatientDataDownloadService,
        IUploadDeviceConfigurationService jalrovexUploadConfigurationService,
        IProvideDeviceInformationService jalrovexDeviceInformationService,
        IProvideDeviceStorageInformationService deviceStorageInformationService,
        IUploadFirmwareService jalrovexFirmwareUploadService,
        IVerifyDeviceFirmwareUpdateService jalrovexFirmwareUpdateVerificationService,
        IProvideDockingStationUpdateVerificationService jalrovexDockingStationUpdateVerificationService,
        ISetupCommunicationOptionsService jalrovexCommunicationOptionsSetupService,
        IRebootDeviceService jalrovexDeviceBootService,
        IProvideCommunicationChannelFactoryService communicationChannelFactoryService,
        IStoreDataExchangeResultSetService storeDataExchangeResultSetService,
        IAcquireDeviceConfigurationService<IClient> deviceConfigurationAcquisitionService,
        IProvideDeviceApplicationPlatformService deviceApplicationPlatformProviderService,
        ISynchronizeDockingStationSoftwareSoftware dockingStationSoftwareSynchronizationService,
        ILoadInstrumentListService loadInstrumentService,
        IMessagingContainerManagerService messagingContainerManager,
        IProvideDeviceFirmwareService deviceFirmwareProviderService,
        IProvideDeviceDiscoveryService deviceDiscoveryService,
        IQueryDeviceLicenseService deviceLicenseInformationService,
        IDisplayDeviceMessageService displayDeviceMessageService,
        ICloseDeviceMessageWindowService deviceMessageWindowCloseService,
        ILoadConfigurationService<AsagDeviceSynchronizationSettings> loadDeviceSynchronizationSettingsService,
        IWatchdogFactoryService watchDogFactoryService,
        IUnlockDeviceUserService unlockDeviceUserService,
        ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
    {
        // The log factory is checked first but used last, so a null here throws before any field
        // is assigned.
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        // Each remaining dependency uses the ?? throw pattern, so the first null argument in this
        // order is the one named in the ArgumentNullException and no instance is built with a
        // missing service.
        _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
        _deviceReadinessVerificationService =
            deviceReadinessVerificationService
            ?? throw new ArgumentNullException(nameof(deviceReadinessVerificationService));
        _jalrovexPatientDataDownloadService =
            jalrovexPatientDataDownloadService ?? throw new ArgumentNullException(nameof(jalrovexPatientDataDownloadService));
        _jalrovexUploadConfigurationService =
            jalrovexUploadConfigurationService ?? throw new ArgumentNullException(nameof(jalrovexUploadConfigurationService));
        _jalrovexFirmwareUploadService =
            jalrovexFirmwareUploadService ?? throw new ArgumentNullException(nameof(jalrovexFirmwareUploadService));
        _jalrovexFirmwareUpdateVerificationService =
            jalrovexFirmwareUpdateVerificationService
            ?? throw new ArgumentNullException(nameof(jalrovexFirmwareUpdateVerificationService));
        _jalrovexDockingStationUpdateVerificationService =
            jalrovexDockingStationUpdateVerificationService
            ?? throw new ArgumentNullException(nameof(jalrovexDockingStationUpdateVerificationService));
        _jalrovexCommunicationOptionsSetupService =
            jalrovexCommunicationOptionsSetupService
            ?? throw new ArgumentNullException(nameof(jalrovexCommunicationOptionsSetupService));
        _jalrovexDeviceInformationService =
            jalrovexDeviceInformationService ?? throw new ArgumentNullException(nameof(jalrovexDeviceInformationService));
        _deviceStorageInformationService = deviceStorageInformationService
                                           ?? throw new ArgumentNullException(
                                               nameof(deviceStorageInformationService));
        _jalrovexDeviceBootService =
            jalrovexDeviceBootService ?? throw new ArgumentNullException(nameof(jalrovexDeviceBootService));
        _communicationChannelFactoryService =
            communicationChannelFactoryService
            ?? throw new ArgumentNullException(nameof(communicationChannelFactoryService));
        _storeDataExchangeResultSetService =
            storeDataExchangeResultSetService ?? throw new ArgumentNullException(nameof(storeDataExchangeResultSetService));
        _deviceConfigurationAcquisitionService =
            deviceConfigurationAcquisitionService ??
            throw new ArgumentNullException(nameof(deviceConfigurationAcquisitionService));
        _deviceApplicationPlatformProviderService =
            deviceApplicationPlatformProviderService ??
            throw new ArgumentNullException(nameof(deviceApplicationPlatformProviderService));
        _dockingStationSoftwareSynchronizationService =
            dockingStationSoftwareSynchronizationService ??
            throw new ArgumentNullException(nameof(dockingStationSoftwareSynchronizationService));
        _loadInstrumentService =
            loadInstrumentService ?? throw new ArgumentNullException(nameof(loadInstrumentService));
        _messagingContainerManager =
            messagingContainerManager ?? throw new ArgumentNullException(nameof(messagingContainerManager));
        _deviceFirmwareProviderService =
            deviceFirmwareProviderService ?? throw new ArgumentNullException(nameof(deviceFirmwareProviderService));
        _deviceDiscoveryService =
            deviceDiscoveryService ?? throw new ArgumentNullException(nameof(deviceDiscoveryService));
        _deviceLicenseInformationService =
            deviceLicenseInformationService ?? throw new ArgumentNullException(nameof(deviceLicenseInformationService));
        _displayDeviceMessageService =
            displayDeviceMessageService ?? throw new ArgumentNullException(nameof(displayDeviceMessageService));
        _deviceMessageWindowCloseService =
            deviceMessageWindowCloseService ?? throw new ArgumentNullException(nameof(deviceMessageWindowCloseService));
        _watchDogFactoryService =
            watchDogFactoryService ?? throw new ArgumentNullException(nameof(watchDogFactoryService));
        _unlockDeviceUserService =
            unlockDeviceUserService ?? throw new ArgumentNullException(nameof(unlockDeviceUserService));
        _loadTrackingSystemConfigurationService =
            loadTrackingSystemConfigurationService
            ?? throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));

        // Created last, after every dependency has passed its null check, so a constructor failure
        // never leaves a half-built logger behind. The synchronization settings service is
        // accepted but not stored.
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    #endregion

    /**
     * Event handler for progress changes
     */
    public event EventHandler<AsagDeviceSynchronizationEventArgs> ProgressChanged;

    /**
     * Check if the docking station software of the device has to be updated
     */
    public async Task<bool> IsDockingStationUpdateRequiredAsync(IAsagDeviceSynchronizationContext jalrovexSynchronizationContext,
        CancellationToken cancellationToken)
    {
        // retrieve the messaging and device settings
        var messageContainerId = jalrovexSynchronizationContext.MessageServiceContainerId;
        // The as cast yields null instead of throwing when the context carries some other device
        // class; the null-conditional access below then makes the type comparison false.
        var jalrovexDevice = jalrovexSynchronizationContext.Device as AsagDevice;
        // Built before the try so both catch blocks can attach the same summary data; its device
        // may be null when the cast above failed.
        var synchronizationSummaryData = new AsagDeviceSynchronizationSummaryData
        {
            AsagDevice = jalrovexDevice
        };

        // The && short-circuits, so the verification service is only called for the device type
        // matching 30212; any other type, or a context whose Device is not a AsagDevice
        // (jalrovexDevice is then null), returns false without contacting the docking station.
        try
        {
            // only a docking station can require a software update
            return jalrovexDevice?.DeviceType == 30212
                   && await _jalrovexDockingStationUpdateVerificationService
                       .IsDockingStationSoftwareUpdateAvailableAsync(
                           jalrovexSynchronizationContext,
                           cancellationToken);
        }
        catch (OperationCanceledException)
        {
            #region operation has been cancelled -> display that information to the user
            // Cancellation is swallowed here, so the caller gets false rather than an
            // OperationCanceledException and learns of the cancellation only through this
            // container.
            var synchronizationMessage = _messagingContainerManager
                .CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(messageContainerId);

            // The two cancellation texts are joined with Environment.NewLine into one
            // DeviceGeneralError entry, and it is added before the summary is set.
            synchronizationMessage
                .Add(JalrovexDeviceDataSynchronizationCategory.DeviceGeneralError, StringResources.DeviceSynchronization_OperationCancelled1
                    + Environment.NewLine + StringResources.DeviceSynchronization_OperationCancelled2);

            // indicate that operation has failed
            _messagingContainerManager
                .SetSummary(
                    messageContainerId,
                    JalrovexDeviceSynchronizationSummary.DeviceSynchronizationFailed,
                    synchronizationSummaryData, false);

            #endregion
        }
        catch (Exception)
        {
            // indicate that operation has failed
            _messagingContainerManager
                .SetSummary(
                    messageContainerId,
                    JalrovexDeviceSynchronizationSummary.DeviceSynchronizationFailed,
                    synchronizationSummaryData, false);
        }

        // Reached only after one of the catch blocks, because the normal path returns inside the
        // try. Any other exception is swallowed without a category message. A false result can
        // therefore mean that no update is needed or that the check failed, and only the container
        // summary tells the two apart.
        return false;
    }

    /**
     * Perform a check if the device has a firmware update available and try to perform it
     */
    private async Task<bool> TryPerformFirmwareUpdateAsync(IAsagDeviceSynchronizationContext
            jalrovexDeviceSynchronizationContext,
        AsagDevice jalrovexClient, DeviceStorage deviceStorageInformation, CancellationToken cancellationToken)
    {
        // initialize the firmware update operation
        var firmwarePackage =
            await _deviceFirmwareProviderService.GetLatestAsync(jalrovexClient, cancellationToken);

        // check if a firmware package is available
        if (firmwarePackage != null)
        {
            // upload the firmware package to the device and install it
            var firmwareUpdateSucceeded = await
                _jalrovexFirmwareUploadService.UploadAsync(jalrovexDeviceSynchronizationContext, firmwarePackage, deviceStorageInformation, cancellationToken);

            // check if update was successful
            if (firmwareUpdateSucceeded != DeviceErrorCode.None)
            {
                // Unlike the docking station check, the summary data here is the device itself
                // rather than a AsagDeviceSynchronizationSummaryData, and no category message
                // is added before it.
                _messagingContainerManager
                    .SetSummary(
                        jalrovexDeviceSynchronizationContext.MessageServiceContainerId,
                        JalrovexDeviceSynchronizationSummary.DeviceSynchronizationFailed,
                        jalrovexClient, false);

                // Example: a package is found but UploadAsync returns any code other than
                // DeviceErrorCode.None. The failure summary has already been set on the context's
                // container, and the method reports false.
                return false;
            }
        }

        // Also reached when GetLatestAsync returned null, so true means that nothing failed, not
        // that firmware was installed. A null package gives true, and an upload returning
        // DeviceErrorCode.None gives true. Exceptions from either awaited call are not caught in
        // this method and reach the caller, unlike in IsDockingStationUpdateRequiredAsync.
        return true;
    }

    /**
     * Acquire the device message close service to close the corresponding window
     */
    private async Task TryCloseDeviceMessagePanel(ICommunicationChannelService channel, CancellationToken ct)
    {
        // Pure delegation with no handling of its own, so any exception or cancellation raised by
        // TryCloseAsync surfaces to whoever awaits this method.
        await _deviceMessageWindowCloseService.TryCloseAsync(
            channel,
            ct);
    }
}
