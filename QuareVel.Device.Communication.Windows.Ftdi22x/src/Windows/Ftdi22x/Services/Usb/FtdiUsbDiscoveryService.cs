using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using System.Threading.Tasks;
using FTD2XX_NET;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Device.Communication.Windows.Ftdi22x.Contracts.Services;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Settings.Contracts.Services;
using QuareVel.Timer.Contracts.Services;
using DeviceControlOptions = QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.DeviceControlOptions;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb
{
    /// <summary>
    /// USB discovery service used to auto discover FTDI driven USB devices automatically while the computer is running.
    /// </summary>
    internal class FtdiUsbDiscoveryService : IProvideCommunicationChannelTypeDiscoveryService, ICollectCommunicationChannelInformationService
    {
        [NotNull]
        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.InstrumentManagement);

        /// <summary>
        /// Prefix to be used to declare a port name that is based on enumeration index and not port name. This can be in use if the FTDI driver cannot detect port (sometimes caused by USB 3 driven host controllers)
        /// </summary>
        [PublicAPI]
        [NotNull]
        public static readonly string PrefixOpenPortByIndex = "@";

        [NotNull]
        private readonly IProvideUsbRestrictionService _usbRestrictionService;

        [NotNull]
        private readonly IProvideDeviceControlOptionsService _deviceControlOptionProviderService;

        [NotNull]
        private readonly ILoadConfigurationService<FtdiConfigurationSettings> _ftdiConfigurationService;

        [NotNull]
        private readonly IProvideSettingStringBuilderService _settingStringBuilderService;

        [NotNull]
        private readonly IWatchdogFactoryService _watchdogFactoryService;

        [NotNull]
        private readonly object _isDiscoveryRunningLocker = new object();

        [NotNull]
        private readonly object _doRunPortDiscoverLocker = new object();

        /// <summary>
        /// FTDI specific connection channel type signature.
        /// </summary>
        [PublicAPI]
        public static Guid CommunicalChannelTypeFtdiUsb => new Guid("FC4A0CC8-1940-4188-AB6D-DCDE64C8B40D");

        [NotNull]
        private List<CommunicationChannelInformation> _channelList;

        [CanBeNull]
        private ManagementEventWatcher _usbInsertWatcher;

        [CanBeNull]
        private ManagementEventWatcher _usbRemovalWatcher;

        private bool _isDiscoverRunning;

        [CanBeNull]
        private IWatchdogService _deviceInventoryWatchDogTimer;

        private bool _isDisposed;

        private bool _isDaemonRunning;

        private FtdiConfigurationSettings _configurationSettings;

        private bool _isPortDiscoveryRequested;

        private bool IsPortDiscoveryRequested
        {
            get => _isPortDiscoveryRequested;
            // Written from WMI callback threads, the timer thread and callers of Refresh. Only
            // writes take the lock.
            set
            {
                lock (_doRunPortDiscoverLocker)
                    _isPortDiscoveryRequested = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FtdiUsbDiscoveryService"/> class.
        /// </summary>
        /// <param name="usbRestrictionService">service to control the discovery of FTDI devices (restriction by VID and PID)</param>
        /// <param name="deviceControlOptionProviderService">service to be used to determine device control options</param>
        /// /// <param name="ftdiConfigurationService">service to provide functionality around the FTDI Usb layer configuration settings</param>
        /// <param name="settingStringBuilderService">service used to handle $key=value; pairs to represent configuration string</param>
        public FtdiUsbDiscoveryService([NotNull]IProvideUsbRestrictionService usbRestrictionService, [NotNull]IProvideDeviceControlOptionsService deviceControlOptionProviderService, [NotNull]ILoadConfigurationService<FtdiConfigurationSettings> ftdiConfigurationService, [NotNull]IProvideSettingStringBuilderService settingStringBuilderService, [NotNull]IWatchdogFactoryService watchdogFactoryService)
        {
            if (usbRestrictionService == null)
                throw new ArgumentNullException(nameof(usbRestrictionService));
            if (deviceControlOptionProviderService == null)
                throw new ArgumentNullException(nameof(deviceControlOptionProviderService));
            if (ftdiConfigurationService == null)
                throw new ArgumentNullException(nameof(ftdiConfigurationService));
            if (settingStringBuilderService == null)
                throw new ArgumentNullException(nameof(settingStringBuilderService));
            _usbRestrictionService = usbRestrictionService;
            _deviceControlOptionProviderService = deviceControlOptionProviderService;
            _ftdiConfigurationService = ftdiConfigurationService;
            _settingStringBuilderService = settingStringBuilderService;
            _watchdogFactoryService = watchdogFactoryService ?? throw new ArgumentNullException(nameof(watchdogFactoryService));
            _channelList = new List<CommunicationChannelInformation>();
        }

        /// <summary>
        /// Provides discovery functionality. This functionality will discover all communication channels provided by the implementation for the specific communication type and return it asynchronously.
        /// </summary>
        /// <param name="cancellationToken"><see cref="CancellationToken"/> to provide cancellation options for long running discovery operations.</param>
        /// <returns>enumeration of detected <see cref="CommunicationChannelInformation"/></returns>
        /// <exception cref="ApplicationException">A general exception may occur on a failure.</exception>
        /// <exception cref="T:System.InvalidOperationException">Could throw <see cref="InvalidOperationException"/> in case the discover is requested and the daemon is already running. In this case use the <see cref="Changed"/> event to track changes.</exception>
        public async Task<IEnumerable<CommunicationChannelInformation>> DiscoverAsync(CancellationToken cancellationToken)
        {
            // The daemon and this method share _channelList, so they must not run together.
            if (_isDaemonRunning)
                throw new InvalidOperationException("FtdiUsbDiscoveryService is already running in daemon mode. Please stop the daemon first and try again.");

            try
            {
                _channelList.Clear();
                await Task.Run(() => { QueryFtdiPorts(cancellationToken); }, cancellationToken);
            }
            catch (Exception ex)
            {
                // A token that is already cancelled before the task starts surfaces here as
                // TaskCanceledException, and is logged and rethrown like any failure.
                Logger.Error(ex, "[FTDI-Discovery] Failure while discovering ports async");
                throw;
            }

            // This is the list built by QueryFtdiPorts, not the one cleared above.
            return _channelList;
        }

        /// <summary>
        /// Will be raised as soon any of the communication channels has been added or removed.
        /// </summary>
        public event EventHandler<CommunicationChannelDiscoveryEventArgs> Changed;

        /// <summary>
        /// Provides anactivation method to start any permanent process of discovery. Please be prepared to use the <see cref="IProvideCommunicationChannelTypeDiscoveryService.Changed"/> event to inform about changes on the communication layer.
        /// </summary>
        public void Start()
        {
            // remove any existing watchdog timers
            if (_deviceInventoryWatchDogTimer != null)
            {
                // Start may be called again. Earlier timers and watchers are torn down first so
                // that handlers are not attached twice.
                _deviceInventoryWatchDogTimer.DeActivate();
                _deviceInventoryWatchDogTimer = null;
            }

            // remove any listener
            if (_usbInsertWatcher != null)
            {
                _usbInsertWatcher.Stop();
                _usbInsertWatcher.EventArrived -= OnUsbDeviceInserted;
                _usbInsertWatcher.Dispose();
                _usbInsertWatcher = null;
            }

            if (_usbRemovalWatcher != null)
            {
                _usbRemovalWatcher.Stop();
                _usbRemovalWatcher.EventArrived -= OnUsbDeviceRemoved;
                _usbRemovalWatcher.Dispose();
                _usbRemovalWatcher = null;
            }

            try
            {
                // WITHIN 1 makes WMI poll for new instances once per second, so events can lag the
                // plug or unplug by up to about a second.
                var usbInsertQuery = new WqlEventQuery("SELECT * FROM __InstanceCreationEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity'");
                _usbInsertWatcher = new ManagementEventWatcher(usbInsertQuery);

                var usbRemovalQuery = new WqlEventQuery("SELECT * FROM __InstanceDeletionEvent WITHIN 1 WHERE TargetInstance ISA 'Win32_PnPEntity'");
                _usbRemovalWatcher = new ManagementEventWatcher(usbRemovalQuery);

                // create watcher to detect inserted USB devices
                _usbInsertWatcher.EventArrived += OnUsbDeviceInserted;

                // create watcher to detect removed USB devices
                _usbRemovalWatcher.EventArrived += OnUsbDeviceRemoved;

                _usbInsertWatcher.Start();
                _usbRemovalWatcher.Start();
            }
            catch (NotImplementedException)
            {
                // A runtime without WMI events (Mono) has no plug notifications: the inventory
                // below scans at the start and on each Refresh only.
                _usbInsertWatcher = null;
                _usbRemovalWatcher = null;
            }

            // Settings are read only here. Without them the interval falls back to 1000 ms.
            _configurationSettings = _ftdiConfigurationService?.Load();

            // create periodic timer for inventory
            _deviceInventoryWatchDogTimer = _watchdogFactoryService.Create(_configurationSettings?.PortInspectionIntervallInMs ?? 1000, OnInventoryTimerElapsed, false, true);

            // Requested before activation so that the first tick scans at once and reports every
            // present port not already in the list as Added.
            IsPortDiscoveryRequested = true;
            _isDaemonRunning = true;
            _deviceInventoryWatchDogTimer.Activate();
        }

        /// <summary>
        /// Provides a deactivation method to stop any permanent process of discovery.
        /// </summary>
        public void Stop()
        {
            if (_usbInsertWatcher != null)
                _usbInsertWatcher.EventArrived -= OnUsbDeviceInserted;
            if (_usbRemovalWatcher != null)
                _usbRemovalWatcher.EventArrived -= OnUsbDeviceRemoved;

            _usbInsertWatcher?.Stop();
            _usbRemovalWatcher?.Stop();
            _usbInsertWatcher?.Dispose();
            _usbRemovalWatcher?.Dispose();

            _deviceInventoryWatchDogTimer?.DeActivate();

            // Clearing this flag allows DiscoverAsync to run again.
            _isDaemonRunning = false;
        }

        /// <summary>
        /// Refreshes the known/internal list to force a new query of fresh data and (in case of daemon mode) refresh all known instruments and provide eventual new communication instances.
        /// </summary>
        public void Refresh()
        {
            // With the list emptied, the next daemon scan compares against nothing, so every
            // present port is reported as Added again.
            _channelList.Clear();
            IsPortDiscoveryRequested = true;
        }

        /// <summary>
        /// Cleans up all resources of the service.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Cleans up all resources of the service.
        /// </summary>
        /// <param name="isDisposing"></param>
        /// <remarks>http://msdn.microsoft.com/en-us/library/b1yfkh5e.aspx</remarks>
        public void Dispose(bool isDisposing)
        {
            if (_isDisposed)
                return;

            if (isDisposing)
            {
                Stop();

                _usbInsertWatcher?.Dispose();
                _usbRemovalWatcher?.Dispose();
            }

            _isDisposed = true;
        }

        private void DiscoverUsbPorts()
        {
            if (!IsPortDiscoveryRequested)
                return;

            // Only one scan runs at a time. A tick that finds a scan running returns without
            // clearing the request, so the request is kept for a later tick.
            lock (_isDiscoveryRunningLocker)
            {
                if (_isDiscoverRunning)
                    return;

                _isDiscoverRunning = true;
                // The timer is paused for the scan so ticks do not pile up behind a scan that can
                // wait seconds for open ports.
                _deviceInventoryWatchDogTimer.DeActivate();
                // The request is cleared before scanning. A device event arriving during the scan
                // sets it again and causes one more scan after this one.
                IsPortDiscoveryRequested = false;
            }

            try
            {
                // The snapshot must be taken before the query, because QueryFtdiPorts replaces
                // _channelList with a new list.
                var lastChannelList = _channelList?.ToList();
                QueryFtdiPorts(CancellationToken.None);
                ReportChangesToListeners(_channelList, lastChannelList);
            }
            finally
            {
                // Released and reactivated in finally so that a failing scan does not leave the
                // daemon halted.
                lock (_isDiscoveryRunningLocker)
                    _isDiscoverRunning = false;

                _deviceInventoryWatchDogTimer.Activate();
            }
        }

        private void QueryFtdiPorts(CancellationToken cancellationToken)
        {
            var overallStopwatch = new Stopwatch();

            try
            {
                Logger.Debug("[FTDI-Discovery] Starting FTDI USB discovery");
                overallStopwatch.Start();

                // A new list is assigned rather than cleared, so a list handed out earlier is not
                // changed by this scan.
                _channelList = new List<CommunicationChannelInformation>();

                // waiting for ports in discovery mode, to avoid identifying the device in discovery phase of operating system (OS will hook a USB inserted signal).
                var portDetectionDelay = _configurationSettings?.PortDetectionDelay ?? 0;
                // Settings are loaded only in Start, so a DiscoverAsync before any Start uses no
                // delay.
                if (portDetectionDelay > 0)
                    Thread.Sleep(portDetectionDelay);

                Logger.Debug($"[FTDI-Discovery] Delaying port detection for {portDetectionDelay} ms");

                var ftdiDeviceList = GetFtdiDeviceList(_configurationSettings?.OpenPortDetectionTimeoutInMs ?? 5000);
                for (var ftdiDeviceNumber = 0; ftdiDeviceNumber < ftdiDeviceList.Length; ftdiDeviceNumber++)
                {
                    // Cancellation returns normally with the ports inspected so far, and
                    // DiscoverAsync then returns that partial list.
                    if (cancellationToken.IsCancellationRequested)
                        return;

                    InspectUsbPort(ftdiDeviceNumber, ftdiDeviceList[ftdiDeviceNumber], false);
                }
            }
            finally
            {
                if (overallStopwatch.IsRunning)
                    overallStopwatch.Stop();

                Logger.Debug($"[FTDI-Discovery] Completed validity check in {overallStopwatch.ElapsedMilliseconds} ms");
            }
        }

        private FTDI.FT_DEVICE_INFO_NODE[] GetFtdiDeviceList(int? openPortTimeout = 5000)
        {
            // Starts empty so that a failure in the first round returns no ports instead of null.
            var currentFtdiList = new FTDI.FT_DEVICE_INFO_NODE[] { };
            Stopwatch crashBoxStopwatch = new Stopwatch();

            try
            {
                Logger.Debug("[FTDI-Discovery] Starting FTDI device presence");
                FTDI ftdi = null;
                var doStop = false;
                var overallCrashBoxTime = 0D;

                // check if device visible
                do
                {
                    crashBoxStopwatch.Restart();
                    try
                    {
                        ftdi = new FTDI();
                        uint deviceCount = 0;
                        Thread.Sleep(50);
                        var status = ftdi.GetNumberOfDevices(ref deviceCount);

                        Logger.Debug($"[FTDI-Discovery] Phase 1 - GetNumberOfDevices completed in {crashBoxStopwatch.ElapsedMilliseconds} ms");

                        // A driver failure ends the loop with the list from the previous round,
                        // which is empty on the first round. The break still runs the finally
                        // block, so the handle is closed.
                        if (status != FTDI.FT_STATUS.FT_OK)
                        {
                            doStop = true;
                            break;
                        }

                        var usbDeviceInfoList = new FTDI.FT_DEVICE_INFO_NODE[deviceCount];

                        var deviceListStatus = ftdi.GetDeviceList(usbDeviceInfoList);

                        Logger.Debug($"[FTDI-Discovery] Phase 2 - Gathered USB device list in {crashBoxStopwatch.ElapsedMilliseconds:0,0} ms.");

                        if (deviceListStatus != FTDI.FT_STATUS.FT_OK)
                        {
                            doStop = true;
                            break;
                        }

                        currentFtdiList = usbDeviceInfoList;

                        // A null node, or one flagged as opened by another instance, means the
                        // driver list has not settled. The loop then retries every 500 ms until no
                        // node is flagged or the accumulated wait passes openPortTimeout. Either
                        // way the last list read is returned, flagged nodes included.
                        if (usbDeviceInfoList.Any(t => t == null || (t.Flags & 1u) != 0))
                        {
                            // Time is added twice per round: the query time here, and the 500 ms
                            // sleep at the second addition below. With a 5000 ms limit and about
                            // 55 ms per query, the tenth round sees roughly 5050 ms and gives up,
                            // so the wait lasts about five seconds.
                            overallCrashBoxTime += crashBoxStopwatch.ElapsedMilliseconds;

                            crashBoxStopwatch.Restart();

                            if (overallCrashBoxTime > openPortTimeout)
                            {
                                doStop = true;
                                Logger.Error($"[FTDI-Discovery] Phase 3 - Waiting for at least one open port reached maximum timeout. We've waited for {overallCrashBoxTime} ms without success. Giving up to detect port and publishing information with open port issue.");
                            }
                            else
                            {
                                Logger.Debug($"[FTDI-Discovery] Phase 3 - OPEN PORT DETECTED. Waiting for at least one open port. [wait time {overallCrashBoxTime} ms / max {openPortTimeout} ms].");
                                Thread.Sleep(500);
                            }

                            // This adds the sleep measured since the restart above, so the next
                            // round's check includes it.
                            overallCrashBoxTime += crashBoxStopwatch.ElapsedMilliseconds;
                        }
                        else
                        {
                            doStop = true;
                            Logger.Error($"[FTDI-Discovery] Phase 3 - Device discovery completed. We've waited for {overallCrashBoxTime} ms to get clearance.");
                        }
                    }
                    finally
                    {
                        if (crashBoxStopwatch.IsRunning)
                            crashBoxStopwatch.Stop();

                        // This runs every round, including rounds left by break, so no driver
                        // object outlives the loop.
                        if (ftdi != null)
                        {
                            ftdi.Close();
                            ftdi = null;
                            Thread.Sleep(10);
                        }
                    }
                } while (!doStop);

                Logger.Debug("[FTDI-Discovery] Number of found USB ports: {0}", currentFtdiList.Length);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "[FTDI-Discovery] Failure while building USB device list.");
                throw;
            }
            finally
            {
                Logger.Debug("[FTDI-Discovery] Completed FTDI device presence");
            }

            return currentFtdiList;
        }

        private void InspectUsbPort(int ftdiInternalDeviceNumber, FTDI.FT_DEVICE_INFO_NODE deviceInfoNode, bool discoverOpenPorts)
        {
            if (deviceInfoNode == null)
                return;

            // One builder instance is shared and cleared per port, so ports must be inspected one
            // at a time.
            _settingStringBuilderService.Clear();

            // FTDI_CONSTANTS.FT_FLAGS_OPENED, value =0x000000001 -> FT port is open by an other instance in the system
            if ((deviceInfoNode.Flags & 1u) != 0 && !discoverOpenPorts)
            {
                // The only caller shown passes false, so a port held open elsewhere is never
                // listed.
                Logger.Debug($"[FTDI-Discovery] Skipping discovery of port {deviceInfoNode.LocId} since port is open!");
                return;
            }

            if (!_usbRestrictionService.IsSupported(deviceInfoNode))
                return;

            _settingStringBuilderService[ConnectionStringKey.Signature] = FtdiUsbConnectionStringParameter.FtdiTypeSignature;
            // Device discovery tells the device kinds apart by these two: VID in the high word, PID in the low word.
            _settingStringBuilderService[FtdiUsbConnectionStringParameter.UsbVidPid] = $"0x{deviceInfoNode.ID:X8}";
            _settingStringBuilderService[FtdiUsbConnectionStringParameter.EpromDescription] = deviceInfoNode.Description ?? string.Empty;

            string portName;
            string portDescription;

            if (deviceInfoNode.LocId == 0)
            {
                // Sometimes driven by USB3 ports, the FTDI driver is not able to return the physical name (e.g. USB..#004) instead of just a serial number.
                // In this case the port enumration number is used (and only this one). As long as the port is not re-plugged to the host!!! Hopefully FTDI will support USB3 host and thei serialnumbers one day
                portName = $"{PrefixOpenPortByIndex}{ftdiInternalDeviceNumber}";
                // Example: index 3 gives the name "USB @3" and InternalDeviceId "3".
                portDescription = $"USB Device (@{ftdiInternalDeviceNumber})";
                _settingStringBuilderService[FtdiUsbConnectionStringParameter.InternalDeviceId] = $"{ftdiInternalDeviceNumber}";

                Logger.Debug($"[FTDI-Discovery] Found port by device list index ({ftdiInternalDeviceNumber}). This might be a USB 3 host controller having an issue with physical object name. The USB controller doesn't provide a LocId which is the safest way to enumerate connected USB ports.");
            }
            else
            {
                // Example: LocId 0x21 gives the name "USB 0x0021" and UsbLocationId "33", written
                // in decimal. X4 pads to at least four hex digits and never truncates longer
                // values.
                portName = $"0x{deviceInfoNode.LocId:X4}";
                portDescription = $"USB Device (Location ID 0x{deviceInfoNode.LocId:X4})";
                _settingStringBuilderService[FtdiUsbConnectionStringParameter.UsbLocationId] = $"{deviceInfoNode.LocId}";

                Logger.Debug($"[FTDI-Discovery] Found port by location ID ({deviceInfoNode.LocId} / 0x{deviceInfoNode.LocId:X4})");
            }

            var deviceControlOptions = _deviceControlOptionProviderService.Get(deviceInfoNode);
            // Options are written as their integer value, and only when above None.
            // Otherwise the key is absent from the connection string.
            if (deviceControlOptions > DeviceControlOptions.None)
                _settingStringBuilderService[FtdiUsbConnectionStringParameter.DeviceControlOptions] = $"{(int)deviceControlOptions}";

            FTDI ftdiDriver = null;

            // The port is opened only to read its COM alias. Any failure is logged and swallowed,
            // so the channel is still listed, just without AlsoKnownAs.
            try
            {
                ftdiDriver = new FTDI();

                FTDI.FT_STATUS openStatus;
                if (deviceInfoNode.LocId == 0)
                {
                    openStatus = ftdiDriver.OpenByIndex((uint)ftdiInternalDeviceNumber);
                }
                else
                {
                    openStatus = ftdiDriver.OpenByLocation(deviceInfoNode.LocId);
                }

                if (openStatus == FTDI.FT_STATUS.FT_OK)
                {
                    string comPortDescription;
                    var openByIndexSuccessfull = ftdiDriver.GetCOMPort(out comPortDescription);

                    if (openByIndexSuccessfull == FTDI.FT_STATUS.FT_OK && !string.IsNullOrWhiteSpace(comPortDescription))
                    {
                        _settingStringBuilderService[FtdiUsbConnectionStringParameter.AlsoKnownAs] = comPortDescription ?? "";
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Failure while querying COM port name from FTDI driver.");
            }
            finally 
            { 
                // A failed open leaves nothing to close, hence the IsOpen check.
                if (ftdiDriver != null && ftdiDriver.IsOpen)
                    ftdiDriver.Close();
            }

            var connectionString = _settingStringBuilderService.ToString();
            // An entry with the same type and an ordinally equal connection string is added only
            // once.
            if (!string.IsNullOrWhiteSpace(portName) && !_channelList.Any(c => string.CompareOrdinal(c.ConnectionString, connectionString) == 0 && c.TypeSignature == CommunicalChannelTypeFtdiUsb))
            {
                var channelInformation = new CommunicationChannelInformation
                {
                    Name = "USB " + portName,
                    Description = portDescription,
                    TypeSignature = CommunicalChannelTypeFtdiUsb,
                    ConnectionString = connectionString
                };

                _channelList.Add(channelInformation);
            }
        }

        private void OnUsbDeviceInserted(object sender, EventArrivedEventArgs e)
        {
            // This fires for every PnP entity, and the restriction service filters by PnP device
            // ID. The handler only sets the request, so several events between timer ticks
            // collapse into one scan.
            var usbPnpDeviceId = (string)((ManagementBaseObject)e.NewEvent["TargetInstance"]).GetPropertyValue("DeviceID");
            if (_usbRestrictionService.IsSupported(usbPnpDeviceId))
            {
                Logger.Debug("[FTDI-Discovery] USB device " + usbPnpDeviceId + " has been added.");
                IsPortDiscoveryRequested = true;
            }
        }

        private void OnUsbDeviceRemoved(object sender, EventArrivedEventArgs e)
        {
            var usbPnpDeviceId = (string)((ManagementBaseObject)e.NewEvent["TargetInstance"]).GetPropertyValue("DeviceID");
            if (_usbRestrictionService.IsSupported(usbPnpDeviceId))
            {
                Logger.Debug("[FTDI-Discovery] USB device " + usbPnpDeviceId + " has been removed.");
                IsPortDiscoveryRequested = true;
            }
        }

        private void OnInventoryTimerElapsed()
        {
            if (IsPortDiscoveryRequested)
                DiscoverUsbPorts();
        }

        private void ReportChangesToListeners(List<CommunicationChannelInformation> channelList, List<CommunicationChannelInformation> lastChannelList)
        {
            // An empty current list raises no Added event, but every earlier channel is still
            // reported as Removed below.
            if (channelList != null && channelList.Any())
            {
                var newChannelList = new List<CommunicationChannelInformation>();
                foreach (var channel in channelList)
                {
                    // Matching here ignores case, unlike the ordinal duplicate check used while
                    // building the list. A port whose connection string changes between scans, for
                    // instance when its COM alias appears, is reported as both removed and added.
                    if (lastChannelList == null || !lastChannelList.Any(c => string.Compare(c.ConnectionString, channel.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0 && c.TypeSignature == channel.TypeSignature))
                    {
                        Logger.Debug(string.Format("[FTDI-Discovery] FTDI Device Detection: Reporting new channel {0}/{1}", channel.Name, channel.TypeSignature));
                        newChannelList.Add(channel);
                    }
                }

                // Added is raised before Removed. Both are raised on the thread running the scan,
                // not on the caller's thread.
                if (newChannelList != null && newChannelList.Any())
                    Changed?.Invoke(this, new CommunicationChannelDiscoveryEventArgs(newChannelList, CommunicationChannelDiscoveryOperation.Added));
            }

            if (lastChannelList != null && lastChannelList.Any())
            {
                var removedChannelList = new List<CommunicationChannelInformation>();
                foreach (var channel in lastChannelList)
                {
                    if (channelList == null || channelList.Any(c => string.Compare(c.ConnectionString, channel.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0 && c.TypeSignature == channel.TypeSignature) == false)
                    {
                        Logger.Debug(string.Format("[FTDI-Discovery] FTDI Device Detection: Reporting removed channel {0}/{1}", channel.Name, channel.TypeSignature));
                        removedChannelList.Add(channel);
                    }
                }

                if (removedChannelList != null && removedChannelList.Any())
                    Changed?.Invoke(this, new CommunicationChannelDiscoveryEventArgs(removedChannelList, CommunicationChannelDiscoveryOperation.Removed));
            }
        }
    }
}
