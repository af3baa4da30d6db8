/*
 * Turns communication-channel discovery notifications into device connected, disconnected and
 * information-updated events. Each added channel gets an entry, keyed by its connection string,
 * that holds a single-shot timer, a lifetime scope and reload counters. The channel is inspected
 * once right away, then again each time the timer is re-armed at the end of the previous
 * inspection. An inspection decides whether the device is online, reloads full device information
 * on first sight, on request or every configured number of inspections, and raises events when
 * status or details change. Start loads configuration before subscribing to any discovery service;
 * Stop tears everything down so a later Start reloads it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Device.Communication.Contracts.Discovery;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using ILogger = QuareVel.Logger.Contracts.Services.ILogger;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using CommunicationChannelSignals = QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelSignals;
using QuareVel.ANNA.Modules.DeviceSynchronization.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;

namespace QuareVel.ANNA.Modules.DeviceSynchronization.Services
{
    internal class DeviceDiscoveryService : IProvideDeviceDiscoveryService
    {
        /// <summary>
        /// Guards the double-checked initialization and the reset of _isInitialized in Stop; C#
        /// locks are reentrant, so Initialize may call Stop while holding it.
        /// </summary>
        private readonly object _initializationLocker = new object();
        /// <summary>
        /// One builder instance is shared by event handlers and timer callbacks; Load followed by
        /// indexer reads must happen under this lock so one caller cannot reload it between another
        /// caller's Load and reads.
        /// </summary>
        private readonly object _connectionStringBuilderLocker = new object();

        #region Internal Variables

        private readonly ILogger _logger;
        /// <summary>
        /// Stays null when the container cannot resolve the service; then serial-port channels
        /// yield no details and the FTDI alias check is skipped.
        /// </summary>
        private readonly IAlgo3IDeviceInformationService? _algo3iDeviceInformationService;
        private readonly ICreateLifetimeScopeService _createLifetimeScopeService;
        private readonly IProvideSettingStringBuilderService _connectionStringBuilderService;
        private readonly IProvideCommunicationChannelFactoryService _communicationChannelFactoryService;
        /// <summary>
        /// Every non-null entry is subscribed and started by Start.
        /// </summary>
        private readonly IProvideCommunicationChannelTypeDiscoveryService[] _communicationChannelTypeDiscoveryServices;
        /// <summary>
        /// Supplies the inspection interval, the reload iteration threshold and the DSR-check
        /// switch, read after Initialize has loaded it.
        /// </summary>
        private readonly ILoadConfigurationService<DeviceDetectionConfiguration> _deviceDetectionConfigurationService;
        /// <summary>
        /// Its synchronization availability rule decides whether LoadAsagDeviceInformation also
        /// requires the instrument to be registered.
        /// </summary>
        private readonly ILoadConfigurationService<AlgoCommonSettings> _loadCommonInstrumentSettingsService;
        private readonly IRegisterInstrumentService<AsagDevice> _asagInstrumentRegistrationService;
        /// <summary>
        /// Set inside Initialize under the lock and cleared by Stop, so Start reloads configuration
        /// only after a Stop.
        /// </summary>
        private bool _isInitialized;
        private DeviceDetectionConfiguration? _deviceDetectionServiceConfiguration;
        /// <summary>
        /// Holds the discovery services started by Start so Stop can unsubscribe and stop exactly
        /// those; null until the first Initialize.
        /// </summary>
        private ConcurrentQueue<IProvideCommunicationChannelTypeDiscoveryService>? _runningDiscoveryServices;
        /// <summary>
        /// Per-channel inspection state keyed by connection string; presence of a key is also
        /// checked to tell whether a channel is still being tracked.
        /// </summary>
        private ConcurrentDictionary<string, DeviceInspectionInformation> _deviceInspectionInformation = new();
        /// <summary>
        /// Connection strings whose inspection is skipped while listed; recreated by Initialize, so
        /// pauses do not survive a Stop and Start.
        /// </summary>
        private SynchronizedCollection<string> _pausedDeviceInformationList = new();
        /// <summary>
        /// Compared with each channel's TypeSignature to pick the FTDI USB handling path.
        /// </summary>
        private readonly Guid _ftdiCommunicationTypeSignature = new Guid("FC4A0CC8-1940-4188-AB6D-DCDE64C8B40D");
        /// <summary>
        /// Loaded by Initialize; while null, the registered-only rule in LoadAsagDeviceInformation
        /// never applies.
        /// </summary>
        private AlgoCommonSettings? _commonInstrumentSettings;


        #endregion Internal Variables

        #region Events

        /// <summary>
        /// Raised by InformDeviceConnectionStatusToListeners when a tracked device turns online.
        /// </summary>
        public event EventHandler<DeviceDiscoveryEventsArgs>? DeviceConnected;
        /// <summary>
        /// Raised when a device turns offline or its channel is removed.
        /// </summary>
        public event EventHandler<DeviceDiscoveryEventsArgs>? DeviceDisconnected;
        /// <summary>
        /// Raised after a non-initial full-information reload while the device is online.
        /// </summary>
        public event EventHandler<DeviceDiscoveryEventsArgs>? DeviceInformationUpdated;

        #endregion Events


        #region Constructor

        public DeviceDiscoveryService(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            ICreateLifetimeScopeService createLifetimeScopeService,
            IProvideSettingStringBuilderService connectionStringBuilderService,
            IProvideCommunicationChannelFactoryService communicationChannelFactoryService,
            IProvideCommunicationChannelTypeDiscoveryService[] communicationChannelTypeDiscoveryServices,
            ILoadConfigurationService<DeviceDetectionConfiguration> deviceDetectionConfigurationService,
            ILoadConfigurationService<AlgoCommonSettings> loadCommonInstrumentSettingsService,
            IRegisterInstrumentService<AsagDevice> asagInstrumentRegistrationService)
        {
            // The type resolver is only used here to optionally resolve the Algo3i information
            // service, so it is not stored.
            if (typeResolverService == null) throw new ArgumentNullException(nameof(typeResolverService));
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _createLifetimeScopeService = createLifetimeScopeService ?? throw new ArgumentNullException(nameof(createLifetimeScopeService));
            _connectionStringBuilderService = connectionStringBuilderService ?? throw new ArgumentNullException(nameof(connectionStringBuilderService));
            _communicationChannelFactoryService = communicationChannelFactoryService ?? throw new ArgumentNullException(nameof(communicationChannelFactoryService));
            _communicationChannelTypeDiscoveryServices = communicationChannelTypeDiscoveryServices ?? throw new ArgumentNullException(nameof(communicationChannelTypeDiscoveryServices));
            _deviceDetectionConfigurationService = deviceDetectionConfigurationService ?? throw new ArgumentNullException(nameof(deviceDetectionConfigurationService));
            _loadCommonInstrumentSettingsService = loadCommonInstrumentSettingsService ?? throw new ArgumentNullException(nameof(loadCommonInstrumentSettingsService));
            _asagInstrumentRegistrationService = asagInstrumentRegistrationService ?? throw new ArgumentNullException(nameof(asagInstrumentRegistrationService));

            _logger = logFactoryService.Create(Constants.LoggerName);

            // Optional dependency: resolved only when registered, so the service works without
            // Algo3i support.
            if (typeResolverService.IsResolvable<IAlgo3IDeviceInformationService>())
                _algo3iDeviceInformationService = typeResolverService.Resolve<IAlgo3IDeviceInformationService>();
        }

        #endregion Constructor


        #region Public Interface

        /// <summary>
        /// Loads configuration and fresh collections first, then subscribes to and starts each
        /// discovery service, so channel events can never arrive before the configuration they rely
        /// on exists.
        /// </summary>
        public void Start()
        {
            Initialize();
            foreach (var discoveryService in _communicationChannelTypeDiscoveryServices)
            {
                // Null entries in the injected array are skipped rather than subscribed.
                if (discoveryService == null) continue;

                discoveryService.Changed += CommunicationChannelChanged;
                discoveryService.Start();
                // Recorded so Stop can later unsubscribe and stop this service.
                _runningDiscoveryServices!.Enqueue(discoveryService);
            }
        }

        /// <summary>
        /// Without a prior Initialize there is nothing to tear down.
        /// </summary>
        public void Stop()
        {
            if (_runningDiscoveryServices == null) return;

            // Timers are stopped and disposed before the dictionary is cleared, so no inspection
            // re-arms a timer for a channel that is no longer tracked.
            foreach (var deviceInspectionInformation in _deviceInspectionInformation.Values)
            {
                deviceInspectionInformation.Timer?.Stop();
                deviceInspectionInformation.Timer?.Dispose();
            }

            _deviceInspectionInformation.Clear();

            // Draining the queue leaves it empty, so a second Stop or the check in Initialize
            // finds nothing left to stop.
            while (_runningDiscoveryServices.TryDequeue(out var discoveryService))
            {
                discoveryService.Changed -= CommunicationChannelChanged;
                discoveryService.Stop();
            }

            // Clearing the flag makes the next Start rebuild collections and reload configuration.
            lock (_initializationLocker)
                _isInitialized = false;
        }

        /// <summary>
        /// SynchronizedCollection allows duplicates, so pausing the same connection string twice
        /// needs two ResumeDevice calls before inspection resumes.
        /// </summary>
        public void PauseDevice(string connectedDeviceConnectionString)
        {
            // The channel's timer keeps running; InspectCommunicationChannel only skips the work
            // and re-arms the timer.
            _pausedDeviceInformationList.Add(connectedDeviceConnectionString);
        }

        public void ResumeDevice(string connectedDeviceConnectionString)
        {
            // Removes one occurrence only; an unknown string is ignored.
            _pausedDeviceInformationList.Remove(connectedDeviceConnectionString);
        }

        /// <summary>
        /// Asks every discovery service to rescan; resulting changes arrive through
        /// CommunicationChannelChanged.
        /// </summary>
        public void Refresh()
        {
            foreach (var communicationChannelTypeDiscoveryService in _communicationChannelTypeDiscoveryServices)
                communicationChannelTypeDiscoveryService.Refresh();
        }

        /// <summary>
        /// Only sets a flag; the reload happens at each channel's next timer-driven inspection, not
        /// during this call.
        /// </summary>
        public void ForceReloadDeviceFullInformation(string? clientConnectionString = null)
        {
            // Null or empty means every tracked device is flagged.
            if (string.IsNullOrEmpty(clientConnectionString))
            {
                foreach (var deviceInspectionInformation in _deviceInspectionInformation.Values)
                {
                    deviceInspectionInformation.ForceReloadDeviceFullInformation = true;
                }
            }
            else
            {
                // The match is ordinal and case-sensitive, and the first matching entry is taken;
                // an unknown connection string does nothing.
                var deviceInspectionInformation = _deviceInspectionInformation.Values
                    .FirstOrDefault(d => string.CompareOrdinal(d.DeviceInformation.ConnectionString, clientConnectionString) == 0);
                if (deviceInspectionInformation == null) return;

                deviceInspectionInformation.ForceReloadDeviceFullInformation = true;
            }
        }

        #endregion Public Interface


        #region Event Handling

        /// <summary>
        /// Runs for every discovery notification, possibly on different threads at once; shared
        /// state is reached only through concurrent collections and the builder lock.
        /// </summary>
        private async void CommunicationChannelChanged(object? sender, CommunicationChannelDiscoveryEventArgs e)
        {
            foreach (var communicationChannelInformation in e.CommunicationChannelInformationList)
            {
                if (communicationChannelInformation == null) continue;

                _logger.Debug($"[Device-Discovery] Communication channel changed: {e.CommunicationChannelDiscoveryOperation} - Connection String \"{communicationChannelInformation.ConnectionString}\"");

                // Check for FTDI DeviceTypes that are registered as Algo3i (RS232) DeviceTypes
                //   -> connection-strings are implicitly checked by type-signature...
                if (communicationChannelInformation.TypeSignature == _ftdiCommunicationTypeSignature)
                {
                    string? alsoKnownAs;
                    lock (_connectionStringBuilderLocker)
                    {
                        _connectionStringBuilderService.Load(communicationChannelInformation.ConnectionString);
                        alsoKnownAs = _connectionStringBuilderService[FtdiUsbConnectionStringParameter.AlsoKnownAs];
                    }

                    // An FTDI USB channel whose alias is already detected as an Algo3i COM port is
                    // left to the serial-port path, so the same device is not tracked twice.
                    if (_algo3iDeviceInformationService?.IsDetectedInComPort(alsoKnownAs!) == true)
                    {
                        _logger.Debug($"[Device-Discovery] Skipping notification of USB communication channel, also known as \"{alsoKnownAs}\", because it is configured as Algo3i (serial) device ");
                        continue;
                    }
                }


                // Used as the dictionary key for both the add and remove paths.
                var connectionString = communicationChannelInformation.ConnectionString;

                // Operations other than Added and Removed are logged but otherwise ignored.
                if (e.CommunicationChannelDiscoveryOperation == CommunicationChannelDiscoveryOperation.Added)
                {
                    // No cancellation source exists, so neither inspections nor channel waits can
                    // be cancelled.
                    var cancellationToken = CancellationToken.None;

                    // AutoReset is false, so each timer fires once per arming and inspections of
                    // one channel never overlap; RestartDeviceInspectionTimer re-arms it after
                    // each inspection finishes.
                    var timer = new System.Timers.Timer(_deviceDetectionServiceConfiguration!.CommunicationChannelsInspectionIntervalMs)
                    {
                        AutoReset = false,
                        Enabled = false
                    };

                    // Every timer tick runs a full inspection of the same channel object captured
                    // here.
                    timer.Elapsed += async (o,
                            args) => { await InspectCommunicationChannel(communicationChannelInformation, cancellationToken); };

                    var deviceInformation = new ConnectedDeviceInformation(communicationChannelInformation.ConnectionString);

                    // The iteration counter starts at 1; the first inspection raises it to 2 but
                    // loads full information anyway because Details is still null.
                    var deviceInspectionInformation = new DeviceInspectionInformation
                    {
                        Timer = timer,
                        DeviceInformation = deviceInformation,
                        TypeResolverService = _createLifetimeScopeService.CreateLifetimeScope("CommunicationChannelChanged"),
                        CurrentReloadDeviceFullInformationIteration = 1,
                        ForceReloadDeviceFullInformation = false
                    };

                    // If the key is already present, TryAdd returns false and the new entry is not
                    // stored; the inspection below then works on the existing entry, because it
                    // looks the entry up by key.
                    _deviceInspectionInformation.TryAdd(connectionString, deviceInspectionInformation);

                    // Awaits the first inspection directly instead of waiting one timer interval,
                    // so a new device is reported as soon as it answers.
                    await InspectCommunicationChannel(communicationChannelInformation, cancellationToken);

                    continue;
                }

                if (e.CommunicationChannelDiscoveryOperation == CommunicationChannelDiscoveryOperation.Removed)
                {
                    // Removal from the dictionary comes first, so in-flight inspections see the
                    // channel as gone and stop re-arming the timer or opening channels.
                    _deviceInspectionInformation.TryRemove(connectionString, out var deviceInspectionInformation);

                    if (deviceInspectionInformation != null)
                    {
                        deviceInspectionInformation.TypeResolverService?.Dispose();
                        deviceInspectionInformation.Timer?.Stop();
                        deviceInspectionInformation.Timer?.Dispose();
                        // Marking the device offline makes the notification below raise
                        // DeviceDisconnected, whether or not it was reported online before.
                        deviceInspectionInformation.DeviceInformation.IsOnline = false;

                        InformDeviceConnectionStatusToListeners(deviceInspectionInformation.DeviceInformation);
                    }
                }
            }
        }

        #endregion Event Handling


        #region Device Information Loading

        /// <summary>
        /// Uses double-checked locking: the unlocked read skips the lock on every later Start, and
        /// the locked re-check stops two threads from both initializing.
        /// </summary>
        private void Initialize()
        {
            if (_isInitialized) return;

            lock (_initializationLocker)
            {
                if (_isInitialized) return;

                // Services left from an earlier run are stopped and unsubscribed before the queue
                // is replaced; Stop's own lock is reentered on this thread without blocking.
                if (_runningDiscoveryServices?.Count > 0) Stop();

                _runningDiscoveryServices = new ConcurrentQueue<IProvideCommunicationChannelTypeDiscoveryService>();
                _deviceInspectionInformation = new ConcurrentDictionary<string, DeviceInspectionInformation>();
                _pausedDeviceInformationList = new SynchronizedCollection<string>();

                // Configuration is reloaded on each initialization, so changes take effect after a
                // Stop and Start.
                _deviceDetectionServiceConfiguration = _deviceDetectionConfigurationService.Load();
                _commonInstrumentSettings = _loadCommonInstrumentSettingsService.Load();

                _isInitialized = true;
            }
        }

        /// <summary>
        /// Runs the full inspection cycle for one channel and always ends by re-arming the timer,
        /// unless the channel is no longer tracked.
        /// </summary>
        private async Task InspectCommunicationChannel(CommunicationChannelInformation communicationChannelInformation, CancellationToken cancellationToken)
        {
            var connectionString = communicationChannelInformation.ConnectionString;

            // A missing entry means the channel was removed or Stop ran; returning without
            // re-arming ends the inspection cycle.
            if (!_deviceInspectionInformation.TryGetValue(connectionString, out var deviceInspectionInformation)) return;

            // Paused channels keep their state and raise no events, but stay scheduled, so
            // inspection resumes by itself after ResumeDevice.
            if (_pausedDeviceInformationList.Contains(connectionString))
            {
                RestartDeviceInspectionTimer(connectionString, deviceInspectionInformation);
                return;
            }

            var connectedDeviceInformation = deviceInspectionInformation.DeviceInformation;
            // This can already be null after an Algo3i device disposed its scope; the helpers then
            // return null or false.
            var typeResolverService = deviceInspectionInformation.TypeResolverService!;

            // Check if device is online
            var lastOnlineStatus = connectedDeviceInformation?.IsOnline ?? false;
            // Details is null only before the first successful full load, which decides between a
            // connection event and an update event.
            var isLoadingDeviceInformationFirstTime = connectedDeviceInformation?.Details == null ? true : false;

            // Counts inspections since the last full reload; e.g. with
            // ReloadDeviceFullInformationIterations 5 and the counter reset to 1, the reload
            // happens on the fourth following inspection, when the counter reaches 5.
            deviceInspectionInformation.CurrentReloadDeviceFullInformationIteration++;

            // Check logic of algo7I and QDock devices are different
            if (communicationChannelInformation.TypeSignature == _ftdiCommunicationTypeSignature)
                connectedDeviceInformation!.IsOnline = await IsDeviceOnline(communicationChannelInformation, connectedDeviceInformation, typeResolverService, cancellationToken);
            else if (communicationChannelInformation.TypeSignature == CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort)
                connectedDeviceInformation!.IsOnline = true;

            // Because && binds tighter than ||, a forced reload runs even while the device is
            // offline, whereas the first load and the periodic reload require it to be online.
            if (deviceInspectionInformation.ForceReloadDeviceFullInformation
                || connectedDeviceInformation.IsOnline
                && (isLoadingDeviceInformationFirstTime
                    || deviceInspectionInformation.CurrentReloadDeviceFullInformationIteration >= _deviceDetectionServiceConfiguration!.ReloadDeviceFullInformationIterations))
            {
                // Stays null for channel types other than FTDI USB and serial port, so a reload of
                // such a channel leaves them offline.
                IClient? deviceInformation = null;

                if (communicationChannelInformation.TypeSignature == _ftdiCommunicationTypeSignature)
                    deviceInformation = await GetFtdiUsbFullDeviceInformation(communicationChannelInformation, typeResolverService, cancellationToken);
                else if (communicationChannelInformation.TypeSignature == CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort)
                    deviceInformation = _algo3iDeviceInformationService?.Detect(communicationChannelInformation) as IClient;

                // Registration happens only on the first successful full load, not on later
                // periodic reloads.
                if (connectedDeviceInformation?.Details == null)
                {
                    if (deviceInformation is AsagDevice asagDevice)
                    {
                        // Resolved from the per-channel scope rather than from the
                        // constructor-injected registration service.
                        var algo3iRegistration = typeResolverService.Resolve<IRegisterInstrumentService<AsagDevice>>();
                        await algo3iRegistration.RegisterAsync(asagDevice, cancellationToken);
                    }
                }

                // For already known Algo3i devices we do not need to do this forever
                if (deviceInformation is Algo3IDeviceInformation algo3IDeviceInformation)
                {
                    // Disposing this little fellas once we find an Algo3i device, we don't need it anymore
                    deviceInspectionInformation.Timer?.Dispose();
                    // With the timer disposed and set to null, RestartDeviceInspectionTimer's
                    // Timer?.Start does nothing, so this channel is never inspected again.
                    deviceInspectionInformation.TypeResolverService?.Dispose();

                    // Set them to null to make that certain
                    deviceInspectionInformation.Timer = null;
                    deviceInspectionInformation.TypeResolverService = null;
                }

                // ReSharper disable once RedundantCheckBeforeAssignment
                if (connectedDeviceInformation != null)
                {
                    connectedDeviceInformation.Name = deviceInformation?.Name;
                    connectedDeviceInformation.ClientSignature = deviceInformation?.ClientSignature;
                    connectedDeviceInformation.Details = deviceInformation;
                    // The result of the full load overrides the online check: a failed load marks
                    // the device offline, even for a serial port just marked online.
                    connectedDeviceInformation.IsOnline = deviceInformation != null;
                }

                if (deviceInspectionInformation.ForceReloadDeviceFullInformation)
                    deviceInspectionInformation.ForceReloadDeviceFullInformation = false;

                // Resetting to 1 restarts the periodic reload count from the same value as a fresh
                // entry.
                deviceInspectionInformation.CurrentReloadDeviceFullInformationIteration = 1;

                // The first load is not reported as an update; listeners learn about it through
                // the status change event below.
                if (!isLoadingDeviceInformationFirstTime) InformDeviceConnectionUpdateToListeners(connectedDeviceInformation);
            }

            // Only a change between the status before this inspection and now raises Connected or
            // Disconnected, so steady states raise nothing.
            if (lastOnlineStatus != connectedDeviceInformation!.IsOnline) InformDeviceConnectionStatusToListeners(connectedDeviceInformation);

            // Re-arming happens after all awaited work, so the next interval is measured from the
            // end of this inspection.
            RestartDeviceInspectionTimer(connectionString, deviceInspectionInformation);
        }

        /// <summary>
        /// Reads the EPROM description and USB ID from the connection string and loads device
        /// information only for the two recognised ID values; any other value returns null.
        /// </summary>
        private async Task<IClient?> GetFtdiUsbFullDeviceInformation(CommunicationChannelInformation communicationChannelInformation, ITypeResolverService typeResolverService, CancellationToken cancellationToken)
        {
            // The EPROM-String
            string epromString;
            uint usbProductIdVendorId;
            lock (_connectionStringBuilderLocker)
            {
                _connectionStringBuilderService.Load(communicationChannelInformation.ConnectionString);

                // A missing EPROM description becomes an empty string, so the ordinal comparisons
                // below never see null.
                epromString = _connectionStringBuilderService[FtdiUsbConnectionStringParameter.EpromDescription] ?? string.Empty;
                // A missing ID parses to 0 and matches neither known value.
                usbProductIdVendorId = GetUsbProductIdVendorId(_connectionStringBuilderService[FtdiUsbConnectionStringParameter.UsbVidPid]);
            }

            // Check if algo7I Device else QDock -> asag
            if (usbProductIdVendorId == 0x0C330020)
            {
                // Is Sentiero
                var asagDevice = await LoadAsagDeviceInformation(communicationChannelInformation, typeResolverService, cancellationToken);
                return asagDevice;
            }

            // PID/VID = 04036001h
            if (usbProductIdVendorId == 0x04036001)
            {
                if (string.CompareOrdinal(DeviceEpromDescription.Algo7I, epromString) == 0)
                {
                    // Is Algo 7i
                    var asagDevice = await LoadAsagDeviceInformation(communicationChannelInformation, typeResolverService, cancellationToken);
                    return asagDevice;
                }

                if (string.CompareOrdinal(DeviceEpromDescription.SentieroDesktop, epromString) == 0)
                {
                    // Is Sentiero
                    var asagDevice = await LoadAsagDeviceInformation(communicationChannelInformation, typeResolverService, cancellationToken);
                    return asagDevice;
                }

                // Matches when the QScreen description starts with the EPROM string, compared
                // case-insensitively.
                if (DeviceEpromDescription.QScreen.StartsWith(epromString, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Is QScreen / QScreen Duo / QScreen Inside
                    var qDockDevice = await LoadAsagDeviceInformation(communicationChannelInformation, typeResolverService, cancellationToken);
                    return qDockDevice;
                }

                // Every branch under this ID calls the same loader, so the EPROM classification
                // changes only the comments, not the result.
                var unknownDevice = await LoadAsagDeviceInformation(communicationChannelInformation, typeResolverService, cancellationToken);
                return unknownDevice;
            }

            // Should not be reachable...
            return null;
        }

        /// <summary>
        /// Chooses the online test per device kind: the DSR signal for Algo 7i and, when enabled by
        /// configuration, for QScreen-style devices; a ping for the others with a recognised ID;
        /// false for any other ID.
        /// </summary>
        private async Task<bool> IsDeviceOnline(CommunicationChannelInformation communicationChannelInformation, ConnectedDeviceInformation connectedDeviceInformation, ITypeResolverService typeResolverService, CancellationToken cancellationToken)
        {
            string? epromString;
            uint usbProductIdVendorId;
            lock (_connectionStringBuilderLocker)
            {
                _connectionStringBuilderService.Load(communicationChannelInformation.ConnectionString);

                // Unlike the full-information path, a missing EPROM description stays null here;
                // string.CompareOrdinal accepts null and the whitespace check below guards
                // StartsWith.
                epromString = _connectionStringBuilderService[FtdiUsbConnectionStringParameter.EpromDescription];
                usbProductIdVendorId = GetUsbProductIdVendorId(_connectionStringBuilderService[FtdiUsbConnectionStringParameter.UsbVidPid]);
            }

            // Check if algo7I Device else QDock -> asag
            // Check if is SENTIERO
            if (usbProductIdVendorId == 0x0C330020)
            {
                var isOnline = await CanPingDevice(communicationChannelInformation, typeResolverService, cancellationToken);
                return isOnline;
            }

            if (usbProductIdVendorId == 0x04036001)
            {
                if (string.CompareOrdinal(DeviceEpromDescription.Algo7I, epromString) == 0)
                {
                    // Is Algo 7i
                    var isOnline = await IsDataSetReadyOn(communicationChannelInformation, connectedDeviceInformation!, cancellationToken);
                    return isOnline;
                }

                if (string.CompareOrdinal(DeviceEpromDescription.SentieroDesktop, epromString) == 0)
                {
                    // Is Sentiero
                    var isOnline = await CanPingDevice(communicationChannelInformation, typeResolverService, cancellationToken);
                    return isOnline;
                }

                // string.StartsWith throws on a null argument, so a null or blank EPROM string
                // goes straight to the ping fallback.
                if (!string.IsNullOrWhiteSpace(epromString))
                {
                    if (DeviceEpromDescription.QScreen?.StartsWith(epromString, StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        // Is QScreen / QScreen Duo / QScreen Inside
                        if (IsQDockDsrSupported(epromString))
                        {

                            var isOnline = await IsDataSetReadyOn(communicationChannelInformation, connectedDeviceInformation!, cancellationToken);
                            return isOnline;
                        }

                        {
                            var isOnline = await CanPingDevice(communicationChannelInformation, typeResolverService, cancellationToken);
                            return isOnline;
                        }

                    }
                }

                {
                    // default path for UNKNOWN Device
                    var isOnline = await CanPingDevice(communicationChannelInformation, typeResolverService, cancellationToken);
                    // Reached by every other EPROM string under this ID, including QScreen ones,
                    // when the DSR check is disabled.
                    return isOnline;
                }
            }

            // Unrecognised IDs, including 0 from a missing or empty ID, are reported offline.
            return false;
        }

        /// <summary>
        /// Returns device information only when the device answered without error and, if
        /// configured, is a registered instrument; otherwise null.
        /// </summary>
        private async Task<AsagDevice?> LoadAsagDeviceInformation(CommunicationChannelInformation communicationChannelInformation, ITypeResolverService typeResolverService, CancellationToken cancellationToken)
        {
            try
            {
                if (typeResolverService == null) return null;

                // The using declaration disposes the channel when the method exits, including the
                // early returns below.
                using var communicationChannel = await _communicationChannelFactoryService.GetWhenAvailable(communicationChannelInformation.ConnectionString, cancellationToken);
                if (communicationChannel == null) return null;

                // Re-checked after waiting for the channel, because the channel may have been
                // removed meanwhile; no query is sent to a device that is no longer tracked.
                if (!_deviceInspectionInformation.ContainsKey(communicationChannelInformation.ConnectionString)) return null;

                var deviceInformationService = typeResolverService.Resolve<IProvideDeviceInformationService>();
                var (deviceInformation, deviceResult) = await deviceInformationService.TryGetAsync(communicationChannel, cancellationToken);

                // The registration check applies only when a non-blank serial was read, the query
                // succeeded and the common settings allow synchronization of registered
                // instruments only.
                if ((!string.IsNullOrWhiteSpace(deviceInformation?.Serial)) && (deviceResult == DeviceErrorCode.None) && (_commonInstrumentSettings?.SynchronizationAvailabilityRule == InstrumentSynchronizationAvailabilityRule.RegisteredInstrumentsOnly))
                {
                    var registrationResult = await _asagInstrumentRegistrationService.IsRegisteredAsync(deviceInformation!.Serial, cancellationToken);

                    // An unregistered or unverifiable instrument is treated as having no
                    // information, which later marks it offline.
                    if (!registrationResult.IsOperationSuccessful)
                        return null;
                }

                return deviceResult == DeviceErrorCode.None ? deviceInformation : null;
            }
            catch (CommunicationChannelException)
            {
                // Only CommunicationChannelException is absorbed; other exceptions reach the
                // caller.
                return null;
            }
        }

        /// <summary>
        /// Reports false rather than throwing when the scope is gone, no channel is available, the
        /// channel was removed meanwhile or a channel exception occurs.
        /// </summary>
        private async Task<bool> CanPingDevice(CommunicationChannelInformation communicationChannelInformation, ITypeResolverService typeResolverService, CancellationToken cancellationToken)
        {
            if (typeResolverService == null) return false;

            try
            {
                using var communicationChannel = await _communicationChannelFactoryService.GetWhenAvailable(communicationChannelInformation.ConnectionString, cancellationToken);
                if (communicationChannel == null) return false;

                if (!_deviceInspectionInformation.ContainsKey(communicationChannelInformation.ConnectionString)) return false;

                var pingServiceService = typeResolverService.Resolve<IPingDeviceService>();
                // Passes the fixed arguments 1 and 2000 along with the per-channel cancellation
                // token.
                var canPing = await pingServiceService.CanPingAsync(communicationChannel,
                    1,
                    2000,
                    cancellationToken);

                return canPing;
            }
            catch (CommunicationChannelException)
            {
                return false;
            }
        }

        /// <summary>
        /// Tests online status by opening the channel and reading the DataSetReady signal, with no
        /// device query.
        /// </summary>
        private async Task<bool> IsDataSetReadyOn(CommunicationChannelInformation communicationChannelInformation, ConnectedDeviceInformation connectedDeviceInformation, CancellationToken cancellationToken)
        {
            if (connectedDeviceInformation == null) return false;

            try
            {
                // Get communication channel
                using var communicationChannel = await _communicationChannelFactoryService.GetWhenAvailable(communicationChannelInformation.ConnectionString, cancellationToken);
                if (communicationChannel == null)
                {
                    // This is the only helper that logs a missing channel, which makes failed DSR
                    // checks visible in the log.
                    _logger.Error($"[Device-Discovery] Failure while opening communication \"{communicationChannelInformation.ConnectionString}\" for DSR re-inspection if device is online.");
                    return false;
                }

                // This is for QDock&Algo devices, as these device supports only DSR re-inspection if device is online.
                var isOpened = await communicationChannel.TryOpenAsync(cancellationToken);
                // The signal is read only if opening succeeded; either failure gives false.
                if (isOpened) isOpened = await communicationChannel.TryGetCommunicationChannelSignalAsync(CommunicationChannelSignals.DataSetReady, cancellationToken);

                return isOpened;
            }
            catch (CommunicationChannelException)
            {
                return false;
            }
        }

        /// <summary>
        /// Events are raised synchronously on the calling thread, a discovery or timer callback
        /// thread, so slow handlers delay the inspection that raised them.
        /// </summary>
        private void InformDeviceConnectionStatusToListeners(ConnectedDeviceInformation connectedDeviceInformation)
        {
            if (connectedDeviceInformation.IsOnline)
            {
                _logger.Debug($"[Device-Discovery] Informing listeners about a new connected device \"{connectedDeviceInformation.Name}\" (Signature: \"{connectedDeviceInformation.ClientSignature}\").");
                DeviceConnected?.Invoke(this, new DeviceDiscoveryEventsArgs { DeviceInformation = connectedDeviceInformation });
            }
            else
            {
                _logger.Debug($"[Device-Discovery] Informing listeners about a disconnected device \"{connectedDeviceInformation.Name}\" (Signature: \"{connectedDeviceInformation.ClientSignature}\").");
                DeviceDisconnected?.Invoke(this, new DeviceDiscoveryEventsArgs { DeviceInformation = connectedDeviceInformation });
            }
        }

        private void InformDeviceConnectionUpdateToListeners(ConnectedDeviceInformation connectedDeviceInformation)
        {
            // Updates for devices that went offline during the reload are not raised; the status
            // change event covers them.
            if (connectedDeviceInformation.IsOnline)
            {
                _logger.Debug($"[Device-Discovery] Informing listeners about a connected device information update \"{connectedDeviceInformation.Name}\" (Signature: \"{connectedDeviceInformation.ClientSignature}\").");
                DeviceInformationUpdated?.Invoke(this, new DeviceDiscoveryEventsArgs { DeviceInformation = connectedDeviceInformation });
            }
        }

        /// <summary>
        /// Null or empty gives 0. A "0x" prefix selects hex parsing of the rest, so "0x04036001"
        /// becomes 0x04036001; otherwise the text is parsed as a decimal number, so "12" becomes
        /// 12. Text that does not parse makes uint.Parse throw.
        /// </summary>
        private uint GetUsbProductIdVendorId(string usbVendorIdProductIdString)
        {
            uint usbProductIdVendorId = 0;
            if (!string.IsNullOrEmpty(usbVendorIdProductIdString))
            {
                // The prefix check is case-sensitive, so an uppercase "0X" prefix falls through to
                // decimal parsing.
                if (usbVendorIdProductIdString.StartsWith("0x"))
                {
                    usbProductIdVendorId = uint.Parse(usbVendorIdProductIdString.Substring(2, usbVendorIdProductIdString.Length - 2),
                        NumberStyles.HexNumber);
                }
                else
                {
                    usbProductIdVendorId = uint.Parse(usbVendorIdProductIdString,
                        NumberStyles.Number);
                }
            }

            return usbProductIdVendorId;
        }

        /// <summary>
        /// Before Initialize has loaded configuration this returns false, so the ping test is used.
        /// </summary>
        private bool IsQDockDsrSupported(string epromString)
        {
            return _deviceDetectionServiceConfiguration?.IsDsrCheckEnabled ?? false;
        }

        /// <summary>
        /// Checking the dictionary keeps removed or stopped channels from being re-armed; a null
        /// timer, as for Algo3i devices, is never restarted.
        /// </summary>
        private void RestartDeviceInspectionTimer(string connectionString, DeviceInspectionInformation deviceInspectionInformation)
        {
            if (_deviceInspectionInformation.ContainsKey(connectionString))
                deviceInspectionInformation.Timer?.Start();
        }

        #endregion Device Information Loading

        /// <summary>
        /// Mutable per-channel state shared by the event handler, timer callbacks and
        /// ForceReloadDeviceFullInformation.
        /// </summary>
        private class DeviceInspectionInformation
        {
            /// <summary>
            /// Single-shot timer driving repeated inspections; null once an Algo3i device has been
            /// found.
            /// </summary>
            public System.Timers.Timer? Timer { get; set; }

            /// <summary>
            /// The same instance is passed to listeners in every event, so listeners see later
            /// changes to it.
            /// </summary>
            public ConnectedDeviceInformation DeviceInformation { get; set; } = default!;

            /// <summary>
            /// Per-channel lifetime scope; disposed and set to null on removal or once an Algo3i
            /// device is found.
            /// </summary>
            public ITypeResolverService? TypeResolverService { get; set; }

            /// <summary>
            /// Reset to 1 after each full load and compared with the configured reload threshold.
            /// </summary>
            public int CurrentReloadDeviceFullInformationIteration { get; set; }

            /// <summary>
            /// Set by ForceReloadDeviceFullInformation and cleared after the next full load, so a
            /// forced reload happens once.
            /// </summary>
            public bool ForceReloadDeviceFullInformation { get; set; }
        }
    }
}
