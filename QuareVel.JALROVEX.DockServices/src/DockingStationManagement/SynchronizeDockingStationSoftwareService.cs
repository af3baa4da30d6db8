/*
 * Runs one update pass over a connected docking station. It reads the station's versions and the
 * latest dock package, then installs each part that is needed and forwards upload progress to its
 * own event. For every step it adds a success, failure or skipped message. The isUpdated flag
 * collects the step results with &=, so each step still runs but one failure cannot be hidden by a
 * later success. The EPROM is written only when no attempted step failed. The progress handlers
 * are attached for the length of one call and removed in finally.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.JALROVEX.DockServices.Contracts.Model;
using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;
using QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;
using QuareVel.JALROVEX.DockServices.Model;
using QuareVel.JALROVEX.Model.DeviceSynchronization;
using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProgressReport.Contracts.Model;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.JALROVEX.DockServices.DockingStationManagement;

/// <summary>
/// Brings the docking station up to the latest dock package: the bridge software, the packages
/// bundle and the direct print software when the package holds a newer version than the station
/// or the configuration forces it, then the report logo when it differs from the configured one,
/// and finally the version date and logo hash in the station's EPROM.
/// </summary>
internal class SynchronizeDockingStationSoftwareService : ISynchronizeDockingStationSoftwareSoftware
{
    /// <summary>
    /// Used both as the entry name inside the logo package and as the file name given to the zip
    /// upload.
    /// </summary>
    private const string ReportLogoFileName = "logo.bmp";

    private readonly ILogger _logger;
    private readonly IProvideDockingStationInformationService _dockingStationInformationService;
    private readonly IProvideDockPackagesService _dockPackagesService;
    private readonly IUploadBridgeWareService _bridgeWareUploadService;
    private readonly IUploadDockingStationZipFileService _zipFileUploadService;
    private readonly ICreateDockingStationReportLogoInstallationPackageService _reportLogoPackageCreationService;
    /// <summary>
    /// This loader and the store service below read and write the station's EPROM record, which
    /// holds the version date and the logo hash.
    /// </summary>
    private readonly ILoadQDockEpromInformationService _loadEpromInformationService;
    private readonly IStoreQDockEpromInformationService _storeEpromInformationService;
    /// <summary>
    /// Computes the report logo hash, which is compared with the EPROM value and later stored
    /// there.
    /// </summary>
    private readonly IProvideMd5HashComputationService _md5HashService;
    /// <summary>
    /// Supplies the Force flags that bypass the version and hash checks.
    /// </summary>
    private readonly ILoadConfigurationService<QDockSynchronizationConfiguration> _loadSynchronizationConfigurationService;
    /// <summary>
    /// Source of the report logo bytes.
    /// </summary>
    private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;
    private readonly IMessagingContainerManagerService _messagingContainerManager;

    public SynchronizeDockingStationSoftwareService(ILogFactoryService logFactoryService,
        IProvideDockingStationInformationService dockingStationInformationService,
        IProvideDockPackagesService dockPackagesService,
        IUploadBridgeWareService bridgeWareUploadService,
        IUploadDockingStationZipFileService zipFileUploadService,
        ICreateDockingStationReportLogoInstallationPackageService reportLogoPackageCreationService,
        ILoadQDockEpromInformationService loadEpromInformationService,
        IStoreQDockEpromInformationService storeEpromInformationService,
        IProvideMd5HashComputationService md5HashService,
        ILoadConfigurationService<QDockSynchronizationConfiguration> loadSynchronizationConfigurationService,
        ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService,
        IMessagingContainerManagerService messagingContainerManager)
    {
        // The log factory is used only to create the logger below, so it is checked for null but
        // not stored.
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        _dockingStationInformationService = dockingStationInformationService ?? throw new ArgumentNullException(nameof(dockingStationInformationService));
        _dockPackagesService = dockPackagesService ?? throw new ArgumentNullException(nameof(dockPackagesService));
        _bridgeWareUploadService = bridgeWareUploadService ?? throw new ArgumentNullException(nameof(bridgeWareUploadService));
        _zipFileUploadService = zipFileUploadService ?? throw new ArgumentNullException(nameof(zipFileUploadService));
        _reportLogoPackageCreationService = reportLogoPackageCreationService ?? throw new ArgumentNullException(nameof(reportLogoPackageCreationService));
        _loadEpromInformationService = loadEpromInformationService ?? throw new ArgumentNullException(nameof(loadEpromInformationService));
        _storeEpromInformationService = storeEpromInformationService ?? throw new ArgumentNullException(nameof(storeEpromInformationService));
        _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
        _loadSynchronizationConfigurationService = loadSynchronizationConfigurationService ?? throw new ArgumentNullException(nameof(loadSynchronizationConfigurationService));
        _loadReportConfigurationService = loadReportConfigurationService ?? throw new ArgumentNullException(nameof(loadReportConfigurationService));
        _messagingContainerManager = messagingContainerManager ?? throw new ArgumentNullException(nameof(messagingContainerManager));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Re-raised from the upload services, with this service as sender, only while
    /// UpdateDockingStationAsync is running.
    /// </summary>
    public event EventHandler<PercentProgressInformationEventArgs> ProgressChanged;

    /// <summary>
    /// Returns true only when the station answered, no attempted step failed and the EPROM write
    /// succeeded. A skipped step does not count as a failure.
    /// </summary>
    public async Task<bool> UpdateDockingStationAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, CancellationToken cancellationToken)
    {
        // A null context and a context without a channel both stop here, before the message
        // container or the configuration is touched.
        if (deviceSynchronizationContext?.CommunicationChannelService is null)
            throw new InvalidOperationException("No communication channel in device synchronization context available.");

        // The messages for every step go into the container keyed by the context's
        // MessageServiceContainerId.
        var messages = _messagingContainerManager.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(deviceSynchronizationContext.MessageServiceContainerId);
        // The configuration is read once at the start of each call.
        var configuration = _loadSynchronizationConfigurationService.Load();
        var dockingStation = await _dockingStationInformationService.GetDockingStationInformationAsync(deviceSynchronizationContext, cancellationToken);
        // When no station answers, the method returns false without adding a message, and nothing
        // is uploaded.
        if (!dockingStation.IsConnected)
        {
            _logger.Error("Docking station update is skipped since no docking station answers.");
            return false;
        }

        // The code allows a null result here: GetPackage then yields null, so every package step
        // is skipped, and the EPROM date falls back to the stored value.
        var dockSoftware = await _dockPackagesService.GetLatestAsync(false, cancellationToken);
        // Starts as true so that a pass in which every step is skipped still reaches the EPROM
        // write.
        var isUpdated = true;

        // Being a local function, it converts to equal delegates at += and at -=, so the handler
        // is really removed in finally.
        void Forward(object sender, PercentProgressInformationEventArgs e) => ProgressChanged?.Invoke(this, e);
        _bridgeWareUploadService.ProgressChanged += Forward;
        _zipFileUploadService.ProgressChanged += Forward;
        try
        {
            // Bridge ware goes through its own upload service together with the version number,
            // using 0 when the package has none.
            var bridgeWare = GetPackage(dockSoftware, DockSoftwarePackageType.BridgeWare);
            // Example: package version 12 and station version 10, not forced, gives 12 > 10, so it
            // is uploaded. With station version 12 the step is skipped unless forced. When no
            // package is found the step is skipped even when forced.
            if (IsUpdateNeeded(bridgeWare, dockingStation.BridgeWareVersion, configuration.ForceUpdateBridgeWare))
                isUpdated &= Report(messages, await _bridgeWareUploadService.UploadAsync(deviceSynchronizationContext, bridgeWare.Version ?? 0, bridgeWare.FileContent, cancellationToken),
                    JalrovexDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateSuccessfully, JalrovexDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateFailed);
            else
                messages.Add(JalrovexDeviceDataSynchronizationCategory.DockingStationBridgeWareUpdateSkipped);

            // The packages bundle, and the direct print software below, both use the zip upload
            // service and pass the package's own file name.
            var packages = GetPackage(dockSoftware, DockSoftwarePackageType.Packages);
            if (IsUpdateNeeded(packages, dockingStation.PackagesBundleVersion, configuration.ForceUpdatePackages))
                isUpdated &= Report(messages, await _zipFileUploadService.UploadAsync(deviceSynchronizationContext, packages.FileContent, packages.FileName, cancellationToken),
                    JalrovexDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateSuccessfully, JalrovexDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateFailed);
            else
                messages.Add(JalrovexDeviceDataSynchronizationCategory.DockingStationPackagesBundleUpdateSkipped);

            var directPrint = GetPackage(dockSoftware, DockSoftwarePackageType.DirectPrint);
            if (IsUpdateNeeded(directPrint, dockingStation.DirectPrintVersion, configuration.ForceUpdateDirectPrint))
                isUpdated &= Report(messages, await _zipFileUploadService.UploadAsync(deviceSynchronizationContext, directPrint.FileContent, directPrint.FileName, cancellationToken),
                    JalrovexDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateSuccessfully, JalrovexDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateFailed);
            else
                messages.Add(JalrovexDeviceDataSynchronizationCategory.DockingStationDirectPrintUpdateSkipped);

            // The logo is installed when it differs from the hash the station keeps in its EPROM.
            var reportLogo = _loadReportConfigurationService.Load().ReportLogo ?? [];
            // A missing logo becomes an empty array, and its hash is still computed; this is the
            // hash stored in the EPROM later.
            var reportLogoHash = _md5HashService.GetMdHash(reportLogo);
            // A failed EPROM read forces the logo step, because there is then no stored hash to
            // compare with.
            var (isEpromLoaded, eprom) = _loadEpromInformationService.Load(deviceSynchronizationContext);
            // Hashes that differ only in letter case count as equal. A loaded but null EPROM
            // record compares null with the hash, which is non-zero, so the logo is installed.
            if (configuration.ForceUpdateReportLogo || !isEpromLoaded || string.Compare(eprom?.ReportLogoHash, reportLogoHash, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                // Example: the configured logo is empty and the stored hash differs. No package is
                // built, Report receives false, the failure message is added and isUpdated becomes
                // false, so the EPROM is not written.
                var reportLogoPackage = reportLogo.Length == 0 ? null : await _reportLogoPackageCreationService.CreateAsync(ReportLogoFileName, reportLogo, cancellationToken);
                // The && keeps the upload from running when there is no package.
                isUpdated &= Report(messages, reportLogoPackage != null && await _zipFileUploadService.UploadAsync(deviceSynchronizationContext, reportLogoPackage, ReportLogoFileName, cancellationToken),
                    JalrovexDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateSuccessfully, JalrovexDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateFailed);
            }
            else
                messages.Add(JalrovexDeviceDataSynchronizationCategory.DockingStationReportLogoUpdateSkipped);

            // Any failed step skips the EPROM write, so the stored version date and logo hash keep
            // their old values.
            if (!isUpdated)
                return false;

            // The version date comes from the dock package, otherwise from the stored record, and
            // is DateTime.MinValue when neither is there.
            var epromInformation = new QDockEpromInformation
            {
                SystemVersionDate = dockSoftware?.CreateTimeStamp ?? eprom?.SystemVersionDate ?? DateTime.MinValue,
                ReportLogoHash = reportLogoHash
            };
            // By this point every earlier step has succeeded or been skipped, so the overall
            // result is the outcome of the EPROM write.
            return Report(messages, _storeEpromInformationService.Store(deviceSynchronizationContext, epromInformation),
                JalrovexDeviceDataSynchronizationCategory.DockingStationEpromUpdateSuccessfully, JalrovexDeviceDataSynchronizationCategory.DockingStationEpromUpdateFailed);
        }
        finally
        {
            // Removed on every exit, including the early return and any exception, so later
            // progress from these services no longer reaches this instance's event.
            _bridgeWareUploadService.ProgressChanged -= Forward;
            _zipFileUploadService.ProgressChanged -= Forward;
        }
    }

    /// <summary>
    /// Picks the first package of the requested type that has content. Because a null FileContent
    /// makes the comparison false, a type present only as an empty entry counts as missing.
    /// </summary>
    private static DockSoftwarePackage GetPackage(Contracts.Model.DockPackages.QDockSoftware dockSoftware, DockSoftwarePackageType packageType) =>
        dockSoftware?.Packages?.FirstOrDefault(p => p?.PackageType == packageType && p.FileContent?.Length > 0);

    /// <summary>
    /// A package is installed when it is forced, or when it is newer than the station's version or
    /// the station reports none.
    /// </summary>
    private static bool IsUpdateNeeded(DockSoftwarePackage package, int? stationVersion, bool isForced) =>
        package != null && (isForced || stationVersion == null || package.Version > stationVersion);

    /// <summary>
    /// Adds exactly one message per call and returns the flag unchanged, so it can sit inside the
    /// &amp;= chain.
    /// </summary>
    private static bool Report(IMessagingService<JalrovexDeviceDataSynchronizationCategory> messages, bool isSuccessful,
        JalrovexDeviceDataSynchronizationCategory success, JalrovexDeviceDataSynchronizationCategory failure)
    {
        messages.Add(isSuccessful ? success : failure);
        return isSuccessful;
    }
}
