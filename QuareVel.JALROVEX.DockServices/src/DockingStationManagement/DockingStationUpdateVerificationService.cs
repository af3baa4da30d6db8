/*
 * Decides whether a docking station needs a software or report logo update. Any configured force
 * flag answers yes at once. Otherwise the method makes sure the synchronization context holds a
 * communication channel, pausing the device and opening a channel when the caller supplied none.
 * It then loads the station's EPROM information and compares its system version date with the
 * creation date of the latest dock package. If that shows no update, it compares the EPROM's
 * report logo hash with the MD5 hash of the configured logo, and the finally block resumes the
 * device and disposes any channel the method opened itself.
 */
namespace QuareVel.JALROVEX.DockServices.DockingStationManagement
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Threading.Tasks;
    using QuareVel.JALROVEX.DockServices.Contracts;
    using QuareVel.JALROVEX.DockServices.Contracts.Model;
    using QuareVel.JALROVEX.DockServices.Contracts.Model.DockPackages;
    using QuareVel.JALROVEX.DockServices.Contracts.Services.DockingStationManagement.Eprom;
    using QuareVel.JALROVEX.DockServices.Contracts.Services.DockPackages;
    using QuareVel.JALROVEX.DockServices.Model;
    using QuareVel.JALROVEX.DockServices.Resources;
    using QuareVel.JALROVEX.Model.DeviceSynchronization;
    using QuareVel.JALROVEX.Services.Contracts.DeviceSynchronization.Model;
    using QuareVel.Configuration.Contracts.Services;
    using QuareVel.Device.Communication.Contracts.Discovery;
    using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
    using QuareVel.Hashing.Md5.Contracts.Services;
    using QuareVel.Logger.Contracts.Services;
    using QuareVel.Messaging.Contracts.Services;
    using QuareVel.SystemConfigurationManagement.Model;

    internal class DockingStationUpdateVerificationService : IProvideDockingStationUpdateVerificationService
    {
        private readonly ILogger _logger;
        private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;
        private readonly IProvideCommunicationChannelFactoryService _communicationChannelFactoryService;
        private readonly IProvideDeviceDiscoveryService _deviceDiscoveryService;
        private readonly IProvideMd5HashComputationService _md5HashService;
        private readonly ILoadQDockEpromInformationService _qDockEpromService;
        private readonly ILoadConfigurationService<QDockSynchronizationConfiguration> _loadDockingStationSynchronizationConfiguration;
        private readonly IMessagingContainerManagerService _messagingContainerManager;
        /// <summary>
        /// The latest package is resolved on the first access to Value and then reused for the
        /// lifetime of this service instance.
        /// </summary>
        private readonly Lazy<Contracts.Model.DockPackages.QDockSoftware> _lazyLatestDockPackage;

        /// <summary>
        /// Initializes a new instance of the <see cref="DockingStationUpdateVerificationService"/> class.
        /// </summary>
        /// <param name="logFactoryService">The log factory service.</param>
        /// <param name="dockPackageProviderService">The dock package provider service.</param>
        /// <param name="communicationChannelFactoryService">Allows creating a new communication channel.</param>
        /// <param name="deviceDiscoveryService">Allows pausing a discovered device.</param>
        /// <param name="loadReportConfigurationService">The generate report configuration service.</param>
        /// <param name="md5HashService">The md5 hash service.</param>
        /// <param name="qDockEpromService">The qDock eprom service.</param>
        /// <param name="loadDockingStationSynchronizationConfiguration">The docking station synchronization configuration service.</param>
        /// <param name="messagingContainerManager">The messaging container manager.</param>
        public DockingStationUpdateVerificationService(
            ILogFactoryService logFactoryService,
            IProvideDockPackagesService dockPackageProviderService,
            IProvideCommunicationChannelFactoryService communicationChannelFactoryService,
            IProvideDeviceDiscoveryService deviceDiscoveryService,
            ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService,
            IProvideMd5HashComputationService md5HashService,
            ILoadQDockEpromInformationService qDockEpromService,
            ILoadConfigurationService<QDockSynchronizationConfiguration> loadDockingStationSynchronizationConfiguration,
            IMessagingContainerManagerService messagingContainerManager)
        {
            if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
            // The package provider is not stored in a field; only the lazy factory below captures
            // it.
            if (dockPackageProviderService is null) throw new ArgumentNullException(nameof(dockPackageProviderService));
            _communicationChannelFactoryService = communicationChannelFactoryService ?? throw new ArgumentNullException(nameof(communicationChannelFactoryService));
            _deviceDiscoveryService = deviceDiscoveryService ?? throw new ArgumentNullException(nameof(deviceDiscoveryService));
            this._loadReportConfigurationService = loadReportConfigurationService ?? throw new ArgumentNullException(nameof(loadReportConfigurationService));
            this._md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
            this._qDockEpromService = qDockEpromService ?? throw new ArgumentNullException(nameof(qDockEpromService));
            this._loadDockingStationSynchronizationConfiguration = loadDockingStationSynchronizationConfiguration ?? throw new ArgumentNullException(nameof(loadDockingStationSynchronizationConfiguration));
            this._messagingContainerManager = messagingContainerManager ?? throw new ArgumentNullException(nameof(messagingContainerManager));

            this._logger = logFactoryService.Create(Constants.LoggerName);
            _lazyLatestDockPackage = new Lazy<Contracts.Model.DockPackages.QDockSoftware>(() => dockPackageProviderService.GetLatest(true));
        }

        /// <inheritdoc />
        [SuppressMessage("Design", "MA0040:Flow the cancellation token", Justification = "The method is only called within another cancellable method.")]
        public async Task<bool> IsDockingStationSoftwareUpdateAvailableAsync(IAsagDeviceSynchronizationContext deviceSynchronizationContext, CancellationToken cancellationToken)
        {
            // This flag records whether the caller supplied a channel, and it later decides
            // whether the device is paused and whether the channel is disposed at the end.
            var serviceContainerId = deviceSynchronizationContext.MessageServiceContainerId;
            var hasActiveCommunicationChannel = deviceSynchronizationContext.CommunicationChannelService is not null;
            var isDevicePaused = false;
            try
            {
                var synchronizationConfiguration = _loadDockingStationSynchronizationConfiguration.Load();
                // When any force flag is set, the method returns true before the device is
                // contacted. The finally block still runs but finds nothing to undo.
                if (synchronizationConfiguration.ForceUpdateBridgeWare
                    || synchronizationConfiguration.ForceUpdatePackages
                    || synchronizationConfiguration.ForceUpdateDirectPrint
                    || synchronizationConfiguration.ForceUpdateReportLogo) return true;
                var update = false;

                if (!hasActiveCommunicationChannel)
                {
                    // With no channel and no connection string the station cannot be reached, so
                    // no update is reported.
                    if (string.IsNullOrWhiteSpace(deviceSynchronizationContext.DeviceConnectionString)) return false;
                    // The device is paused before a channel is requested, and ResumeDevice in the
                    // finally block undoes this.
                    _deviceDiscoveryService.PauseDevice(deviceSynchronizationContext.DeviceConnectionString);
                    isDevicePaused = true;
                }

                try
                {
                    // The channel is written into the context so that the EPROM load below, which
                    // receives only the context, and the finally block both see it. The wait for a
                    // new channel gets CancellationToken.None, not the caller's token.
                    var communicationChannelService = deviceSynchronizationContext.CommunicationChannelService = hasActiveCommunicationChannel
                            ? deviceSynchronizationContext.CommunicationChannelService
                            : await _communicationChannelFactoryService.GetWhenAvailable(deviceSynchronizationContext.DeviceConnectionString, CancellationToken.None).ConfigureAwait(false);
                }
                catch (Exception exception) when (exception is not OperationCanceledException)
                {
                    // Failures other than cancellation add a device communication error to the
                    // messaging container for the context's service container ID. The exception is
                    // then rethrown, and the outer catch logs it again and rethrows it once more.
                    _logger.Error(exception, "Failure getting communication channel.");
                    var messagingService = _messagingContainerManager.CreateMessageContainer<JalrovexDeviceDataSynchronizationCategory>(serviceContainerId);
                    messagingService.Add(JalrovexDeviceDataSynchronizationCategory.DeviceCommunicationError, DockResources.DockingStationUpdateVerificationService_DockingStationBusyOrNotFound);
                    throw;
                }

                // If the factory returned null, the method reports no update instead of throwing.
                if (deviceSynchronizationContext.CommunicationChannelService is null) return false;

                var (isEpromSuccessfullyLoaded, epromInformation) = _qDockEpromService.Load(deviceSynchronizationContext);
                // Without EPROM data neither the date nor the logo hash can be compared, so the
                // check reports no update.
                if (!isEpromSuccessfullyLoaded)
                {
                    _logger.Error("QDock update is skipped since FTDI ERPOM can't be loaded.");
                    return false;
                }

                // When no latest package exists, update stays false and only the report logo
                // comparison decides.
                if (_lazyLatestDockPackage.Value is not null)
                {
                    var qDockSystemVersionDate = epromInformation.SystemVersionDate.Date;
                    var qDockPackageTimeStamp = _lazyLatestDockPackage.Value?.CreateTimeStamp.Date ?? DateTime.MinValue.Date;
                    // Both sides are cut to whole dates, so only the day counts. An EPROM date one
                    // day before the package's creation date gives Compare < 0 and an update,
                    // while the same day or a later one gives none.
                    update = DateTime.Compare(qDockSystemVersionDate, qDockPackageTimeStamp) < 0;
                }

                var reportLogoHasChanged = false;
                // The logo hash is computed only when the package comparison has not already asked
                // for an update.
                if (!update)
                {
                    // A null ReportLogo is hashed as an empty byte array, so a missing logo still
                    // gives a hash to compare. The comparison ignores case, so hashes that differ
                    // only in letter case count as equal.
                    var reportLogo = _md5HashService.GetMdHash(_loadReportConfigurationService.Load().ReportLogo ?? []);
                    reportLogoHasChanged = string.Compare(epromInformation.ReportLogoHash, reportLogo, StringComparison.InvariantCultureIgnoreCase) != 0;
                }

                return update || reportLogoHasChanged; // update required
            }
            catch (Exception exception)
            {
                // The exception is logged and rethrown, so callers see the original exception
                // after the finally block has disposed the channel and resumed the device.
                _logger.Error(exception, "Failure while checking docking station update availability.");
                throw;
            }
            finally
            {
                // Only a channel opened by this method is disposed and cleared, and a device paused
                // by this method is resumed. A channel supplied by the caller is left open.
                if (!hasActiveCommunicationChannel && deviceSynchronizationContext.CommunicationChannelService is not null)
                {
                    // The channel is disposed and the property cleared, so later users of this
                    // context find no channel in it.
                    deviceSynchronizationContext.CommunicationChannelService.Dispose();
                    deviceSynchronizationContext.CommunicationChannelService = null;
                }

                if (isDevicePaused)
                {
                    _deviceDiscoveryService.ResumeDevice(deviceSynchronizationContext.DeviceConnectionString);
                }
            }
        }
    }
}
