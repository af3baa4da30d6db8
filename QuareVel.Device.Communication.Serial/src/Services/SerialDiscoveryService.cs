/*
 * Lists the host's serial ports through SerialPort.GetPortNames and turns each into a
 * CommunicationChannelInformation with a built connection string, either once through
 * DiscoverAsync or continuously in daemon mode. Start loads settings, starts a background
 * consumer, snapshots host device IDs and subscribes to host device change events. Each change is
 * diffed against that snapshot and queued, and the consumer re-queries the ports for every queued
 * item. A query replaces the shared _channelList with a fresh bag, and the previous bag is kept so
 * Changed can report which channels were added or removed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Diagnostics;
using System.IO.Ports;
using QuareVel.Device.Communication.Contracts.HostDevice;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Discovery;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using QuareVel.Device.Communication.Serial.Model;
using QuareVel.Extensions.Contracts.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Settings.Contracts.Services;

namespace QuareVel.Device.Communication.Serial.Services;

internal class SerialDiscoveryService : IProvideCommunicationChannelTypeDiscoveryService, ICollectCommunicationChannelInformationService, IDisposable
{
    #region Declarations

    private readonly ILogger _logger;
    private readonly IProvideSettingStringBuilderService _settingStringBuilderService;
    private readonly IProvideHostConnectedDeviceChangeEventService _hostConnectedDeviceChangeEventService;
    private readonly IProvideListHostConnectedDeviceService _listHostConnectedDeviceService;
    private readonly ILoadConfigurationService<SerialCommunicationSettings> _serialPortConfigurationService;
    private readonly IEnumerableExtensionsService _enumerableService;
    /// <summary>
    /// Host device IDs seen at the last check; OnHostDeviceConnectedDeviceChanged diffs a fresh
    /// list against it and then updates it, and Stop clears it.
    /// </summary>
    private readonly List<string> _currentlyConnectedDeviceIdList;
    /// <summary>
    /// Exists only between Start and Stop; the change handler adds to it and the consumer takes
    /// from it one item at a time.
    /// </summary>
    private BlockingCollection<SerialDeviceConnectionEventInfo>? _serialDeviceConnectionQueue;
    private CancellationTokenSource? _consumerTaskCancellationTokenSource;
    private Task? _queueSerialConnectionTask;
    /// <summary>
    /// Result of the latest query. Each query assigns a new bag rather than clearing this one, so a
    /// reference to the old bag can still be compared with the new result.
    /// </summary>
    private ConcurrentBag<CommunicationChannelInformation>? _channelList;

    /// <summary>
    /// Serializes port queries and the diff that follows them, across the consumer task, Refresh
    /// and DiscoverSerialPorts.
    /// </summary>
    private readonly object _queryLock = new object();

    private bool _isDisposed;
    /// <summary>
    /// Set at the end of Start and cleared by Stop; DiscoverAsync refuses to run while it is set,
    /// since its query would replace the list the daemon diffs against.
    /// </summary>
    private bool _isDaemonRunning;
    private SerialCommunicationSettings? _configurationSettings;

    #endregion

    #region Constructor

    public SerialDiscoveryService(
        ILogFactoryService logFactoryService, 
        ITypeResolverService typeResolverService,
        IProvideSettingStringBuilderService settingStringBuilderService,
        IProvideHostConnectedDeviceChangeEventService hostConnectedDeviceChangeEventService,
        ILoadConfigurationService<SerialCommunicationSettings> serialPortConfigurationService,
        IEnumerableExtensionsService enumerableService
    )
    {
        if (typeResolverService == null)
        {
            throw new ArgumentNullException(nameof(typeResolverService));
        }
        _settingStringBuilderService = settingStringBuilderService ?? throw new ArgumentNullException(nameof(settingStringBuilderService));
        _hostConnectedDeviceChangeEventService = hostConnectedDeviceChangeEventService ?? throw new ArgumentNullException(nameof(hostConnectedDeviceChangeEventService));
        _serialPortConfigurationService = serialPortConfigurationService ?? throw new ArgumentNullException(nameof(serialPortConfigurationService));
        _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));
        // Resolved by the serial-port type signature through the type resolver rather than
        // injected directly.
        _listHostConnectedDeviceService = typeResolverService.Resolve<IProvideListHostConnectedDeviceService>(CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort);

        _logger = logFactoryService.Create(SerialCommunicationConstants.LoggerName);
        // Starts empty, so the first Start reports every port present as Added.
        _channelList = new ConcurrentBag<CommunicationChannelInformation>();
        _currentlyConnectedDeviceIdList = new List<string>();
    }

    #endregion

    #region Implementation of ICollectCommunicationChannelInformationService

    /// <summary>
    /// Runs one synchronous query and returns the bag it filled; this path raises no Changed event.
    /// Errors are logged and rethrown.
    /// </summary>
    public async Task<IEnumerable<CommunicationChannelInformation>> DiscoverAsync(CancellationToken cancellationToken)
    {
        if (_isDaemonRunning)
        {
            throw new InvalidOperationException("SerialDiscoveryService is already running in daemon mode. Please stop the daemon first and try again.");
        }
                        
        try
        {
            _channelList = new ConcurrentBag<CommunicationChannelInformation>();

            await TryQuerySerialPortsAsync();
        }
        catch (Exception e)
        {
            _logger.Error(e, "[Serial-Discovery] Failure while discovering ports async");
            throw;
        }

        return _channelList ?? new ConcurrentBag<CommunicationChannelInformation>();
    }

    public event EventHandler<CommunicationChannelDiscoveryEventArgs>? Changed;

    /// <summary>
    /// A second call while running does nothing. The consumer is started before subscribing, so the
    /// queue exists when the first change event arrives.
    /// </summary>
    public void Start()
    {
        if (_isDaemonRunning)
        {
            return;
        }

        _configurationSettings = _serialPortConfigurationService.Load();
        StartQueueConsumerTasks();

        // Retrieve / organize connected device list
        var currentlyConnectedUsbSerialDeviceIdList = _listHostConnectedDeviceService.GetConnectedDeviceIdList().ToList();
        // The snapshot taken here is the baseline that the first change event is diffed against.
        if (currentlyConnectedUsbSerialDeviceIdList.Any())
        {
            _currentlyConnectedDeviceIdList.AddRange(currentlyConnectedUsbSerialDeviceIdList);
        }

        // Register to host connected device changed notifications
        _hostConnectedDeviceChangeEventService.HostDeviceConnectedDeviceChanged += OnHostDeviceConnectedDeviceChanged;
        _hostConnectedDeviceChangeEventService.Start();

        // Compares the initial port set with whatever _channelList held. On first start or after
        // Stop that bag is empty, so every port appears in one Added event; after an earlier
        // DiscoverAsync only the differences are reported.
        DiscoverSerialPorts();
        _isDaemonRunning = true;
    }

    /// <summary>
    /// Creates a new queue and token source each time, so a Stop/Start cycle does not reuse the
    /// disposed ones.
    /// </summary>
    private void StartQueueConsumerTasks()
    {
        _serialDeviceConnectionQueue = new BlockingCollection<SerialDeviceConnectionEventInfo>();

        _consumerTaskCancellationTokenSource = new CancellationTokenSource();
        _queueSerialConnectionTask = Task.Run(SequentiallyConsumeSerialDeviceConnection);
    }

    /// <summary>
    /// Runs on a pool thread for the life of the daemon. Take blocks until an item arrives or the
    /// token is cancelled; cancellation raises OperationCanceledException, which ends the loop
    /// through the outer catch. The dequeued item's type and ID are only logged, because every
    /// event triggers the same full re-query.
    /// </summary>
    private void SequentiallyConsumeSerialDeviceConnection()
    {
        if (_consumerTaskCancellationTokenSource == null)
        {
            throw new InvalidOperationException();
        }

        if (_serialDeviceConnectionQueue == null)
        {
            throw new InvalidOperationException();
        }

        // Captured before the loop because StopQueueConsumerTasks later sets the field to null.
        var consumerToken = _consumerTaskCancellationTokenSource.Token;

        // Run actual consumer
        try
        {
            while (_consumerTaskCancellationTokenSource?.IsCancellationRequested != true)
            {
                if (_consumerTaskCancellationTokenSource == null) // To safe guard from thrown null-reference exception due to race-condition with Dispose() call
                {
                    Thread.Sleep(1);
                }
                else
                {
                    var deviceConnectionEventInfo =_serialDeviceConnectionQueue?.Take(consumerToken);

                    _logger.Debug($"[Serial-Discovery] Dequeued connection event {deviceConnectionEventInfo?.DeviceId} - {deviceConnectionEventInfo?.EventType}.");

                    // Failures other than cancellation are logged and the loop continues, so one
                    // bad query does not end the daemon.
                    try
                    {
                        lock (_queryLock)
                        {
                            // Blocks this thread until the query and the diff finish, holding
                            // _queryLock so Refresh cannot swap _channelList midway.
                            RunSerialQueryAsync().Wait(consumerToken);
                        }
                    }
                    catch (Exception e) when (e is not OperationCanceledException)
                    {
                        _logger.Error(e, "[Serial-Discovery] Failure while processing device connection event");
                    }
                }
            }
        }
        catch (OperationCanceledException)
        {
            // swallow upon shut-down
        }
    }

    /// <summary>
    /// Re-queries the ports and raises Changed only when the new list differs from the previous
    /// one.
    /// </summary>
    private async Task RunSerialQueryAsync()
    {
        // The lambda treats two entries as matching only when name, description, connection string
        // and type signature all agree ordinally.
        var commChannelInfoComparer = _enumerableService.CreateComparerForElements<CommunicationChannelInformation>(Array.Empty<CommunicationChannelInformation>(), (o1, o2) => 
            string.Equals(o1?.Name, o2?.Name, StringComparison.Ordinal)
                && string.Equals(o1?.Description, o2?.Description, StringComparison.Ordinal)
                && string.Equals(o1?.ConnectionString, o2?.ConnectionString, StringComparison.Ordinal)
                && Equals(o1?.TypeSignature, o2?.TypeSignature));
        // Keeps the old bag; TryQuerySerialPortsAsync assigns a new one, so this reference still
        // holds the previous result.
        var lastChannelList = _channelList;
        var listChanged = false;

        _logger.Debug("[Serial-Discovery] Starting serial query.");

        var queryResult = await TryQuerySerialPortsAsync();

        _logger.Debug($"[Serial-Discovery] Serial query was {(queryResult ? "" : "not ")}successful.");

        if (!queryResult)
        {
            _channelList = lastChannelList;
        }

        _logger.Debug($"[Serial-Discovery] Queried list count {_channelList?.Count} / Last queried list count {lastChannelList?.Count}.");

        if (lastChannelList != null && _channelList != null)
        {
            // Example: before {COM1, COM3}, after {COM1}. The counts 2 and 1 differ, so
            // listChanged is true and ReportChangesToListeners raises Removed with COM3 alone.
            // Equal counts fall through to the two containment checks, which catch a swap such as
            // COM3 replaced by COM4.
            listChanged = _channelList.Count != lastChannelList.Count || 
                        !_channelList.All(item => lastChannelList.Contains(item, commChannelInfoComparer)) ||
                        !lastChannelList.All(item => _channelList.Contains(item, commChannelInfoComparer));
        }

        if (listChanged)
        {
            _logger.Debug("[Serial-Discovery] Current serial query changed connected devices list.");
            _logger.Debug("[Serial-Discovery] Reporting channel changes to listeners.");

            // ReportChangesToListeners matches only on connection string, ignoring case, and on
            // type signature, so a change in name or description alone sets listChanged but raises
            // no event.
            ReportChangesToListeners(_channelList, lastChannelList);
        }
    }

    /// <summary>
    /// Does nothing unless the daemon is running. Unsubscribing first means no handler can add to
    /// the queue while StopQueueConsumerTasks completes and disposes it.
    /// </summary>
    public void Stop()
    {
        if (!_isDaemonRunning)
        {
            return;
        }

        _logger.Debug("[Serial-Discovery] Stopping.");

        _hostConnectedDeviceChangeEventService.HostDeviceConnectedDeviceChanged -= OnHostDeviceConnectedDeviceChanged;
        _hostConnectedDeviceChangeEventService.Stop();
        // Cleared so the next Start takes a fresh snapshot.
        _currentlyConnectedDeviceIdList.Clear();

        StopQueueConsumerTasks();
        // Emptied so the next Start reports every present port as Added.
        _channelList = new ConcurrentBag<CommunicationChannelInformation>();
        _isDaemonRunning = false;
    }
    
    /// <summary>
    /// Cancel wakes the consumer out of Take, and the wait gives it up to 5000 ms to leave any
    /// running query before the queue and token source are disposed. The fields are set to null so
    /// the null-conditional calls elsewhere do nothing.
    /// </summary>
    private void StopQueueConsumerTasks()
    {
        _consumerTaskCancellationTokenSource?.Cancel();
        _queueSerialConnectionTask?.Wait(5000);
        _serialDeviceConnectionQueue?.CompleteAdding();

        _queueSerialConnectionTask?.Dispose();
        _serialDeviceConnectionQueue?.Dispose();
        _consumerTaskCancellationTokenSource?.Dispose();
        
        _queueSerialConnectionTask = null;
        _serialDeviceConnectionQueue = null;
        _consumerTaskCancellationTokenSource = null;
    }

    /// <summary>
    /// Emptying _channelList first makes DiscoverSerialPorts compare against nothing. With COM1 and
    /// COM3 present, listeners get one Added event holding both and no Removed event, even if both
    /// ports were already known. The nested lock in DiscoverSerialPorts is re-entered on the same
    /// thread, which Monitor allows.
    /// </summary>
    public void Refresh()
    {
        lock (_queryLock)
        {
            _channelList = new ConcurrentBag<CommunicationChannelInformation>();
            DiscoverSerialPorts();
        }
    }

    #endregion

    #region Implementation of IDisposable

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Stops the daemon only on explicit disposal; later calls return at once because _isDisposed
    /// is set.
    /// </summary>
    private void Dispose(bool isDisposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (isDisposing)
        {
            Stop();
        }

        _isDisposed = true;
    }

    #endregion
         
    #region Private Methods

    /// <summary>
    /// Queries and reports in one step under _queryLock. The wait is bounded by
    /// OpenPortDetectionTimeoutInMs, or by 5000 ms when settings are not yet loaded or the value is
    /// null. The query runs synchronously, so the task it returns is already complete.
    /// </summary>
    private void DiscoverSerialPorts()
    {
        lock (_queryLock)
        {
            var lastDiscoveredList = _channelList;

            TryQuerySerialPortsAsync().Wait(_configurationSettings?.OpenPortDetectionTimeoutInMs ?? 5000);
            ReportChangesToListeners(_channelList, lastDiscoveredList);
        }
    }

    /// <summary>
    /// Runs synchronously despite returning a Task. It replaces _channelList with a new bag, fills
    /// it through InspectSerialPort for each name from SerialPort.GetPortNames, and returns a
    /// completed task holding true. OperationCanceledException is swallowed; any other exception
    /// reaches the caller after the finally block logs the elapsed time.
    /// </summary>
    private Task<bool> TryQuerySerialPortsAsync()
    {
        var stopwatchOverall = new Stopwatch();

        try
        {
            _logger.Debug("[Serial-Discovery] Starting serial port discovery");

            stopwatchOverall.Start();
            _channelList = new ConcurrentBag<CommunicationChannelInformation>();

            var stopWatchPortDetection = new Stopwatch();
            stopWatchPortDetection.Start();
            var portList = SerialPort.GetPortNames();
            stopWatchPortDetection.Stop();

            _logger.Debug($"[Serial-Discovery] Gathered {portList.Length} serial ports in {stopwatchOverall.ElapsedMilliseconds:0,0} ms.");

            foreach (var portName in portList)
            {
                InspectSerialPort(portName);
            }
        }
        catch (OperationCanceledException)
        {
            // swallow due to shut-down
        }
        finally
        {
            if (stopwatchOverall.IsRunning)
            {
                stopwatchOverall.Stop();
            }

            _logger.Debug($"[Serial-Discovery] Completed validity check in {stopwatchOverall.ElapsedMilliseconds} ms");
        }

        return Task.FromResult(true);
    }

    /// <summary>
    /// Adds one channel entry to _channelList for a port name, skipping blank names and names
    /// already present.
    /// </summary>
    private void InspectSerialPort(string serialPortName)
    {
        if (string.IsNullOrWhiteSpace(serialPortName))
        {
            return;
        }

        var trimmedPortName = serialPortName.Trim();

        #region Create connection string

        // The builder field is reused for every port, so it is cleared first to keep keys from the
        // previous port out of this connection string.
        _settingStringBuilderService.Clear();
        _settingStringBuilderService[SerialConnectionStringParameter.PortName] = trimmedPortName;
        _settingStringBuilderService[ConnectionStringKey.Signature] = SerialConnectionStringParameter.SerialChannelTypeSignature;

        var connectionString = _settingStringBuilderService.ToString();

        #endregion

        // The duplicate check compares the exact connection string and the serial type signature,
        // so a port name returned twice yields a single entry.
        var deviceAlreadyDetected = _channelList?.Any(c =>
            string.CompareOrdinal(c?.ConnectionString, connectionString) == 0
            && c?.TypeSignature == CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort
        );

        if (deviceAlreadyDetected != true)
        {
            var serialPortDataProvider = new CommunicationChannelInformation
            {
                Name = trimmedPortName ?? string.Empty,
                Description = Resource.SerialPortDescription + " " + trimmedPortName,
                TypeSignature = CommunicationChannelTypeSignatures.CommunicationChannelTypeSerialPort,
                ConnectionString = connectionString
            };

            _channelList?.Add(serialPortDataProvider);
        }
    }

    /// <summary>
    /// Rereads the full device ID list; the event arguments are only logged. Example: tracked {A,
    /// B}, now {B, C}, so added is {C} and removed is {A}. A Connected item for C and a
    /// Disconnected item for A are queued, and the tracked list becomes {B, C}. Each queued item
    /// later causes its own full port query; the second usually finds no difference and raises no
    /// event.
    /// </summary>
    private void OnHostDeviceConnectedDeviceChanged(object? sender, HostConnectedDeviceChangeEventArgs? e)
    {
        _logger.Debug($"[Serial-Discovery] Received host device connected device changed. EventType = {e?.EventType}");

        var currentlyConnectedUsbSerialDeviceIdList = _listHostConnectedDeviceService.GetConnectedDeviceIdList().ToList();
        var addedUsbSerialDevicesIdList = currentlyConnectedUsbSerialDeviceIdList.Except(_currentlyConnectedDeviceIdList).ToList();
        var removedUsbSerialDevicesIdList = _currentlyConnectedDeviceIdList.Except(currentlyConnectedUsbSerialDeviceIdList).ToList();

        // If rereading shows the same IDs, nothing is queued.
        if (!addedUsbSerialDevicesIdList.Any() && !removedUsbSerialDevicesIdList.Any())
        {
            return; // No changes, exit method
        }
        

        foreach (var addedDeviceId in addedUsbSerialDevicesIdList)
        {
            var deviceConnectionInfo = new SerialDeviceConnectionEventInfo
            {
                EventType = SerialDeviceConnectionEventType.DeviceConnected,
                DeviceId = addedDeviceId
            };

            _serialDeviceConnectionQueue?.Add(deviceConnectionInfo);
            _logger.Debug($"[Serial-Discovery] Serial device {addedDeviceId} has been added to queue.");
        }

        foreach (var removedDeviceId in removedUsbSerialDevicesIdList)
        {
            var deviceConnectionInfo = new SerialDeviceConnectionEventInfo
            {
                EventType = SerialDeviceConnectionEventType.DeviceDisconnected,
                DeviceId = removedDeviceId
            };

            _serialDeviceConnectionQueue?.Add(deviceConnectionInfo);
            _logger.Debug($"[Serial-Discovery] Serial device {removedDeviceId} has been removed from queue.");
        }

        // The tracked list is updated after queueing, so the next event is diffed against the
        // state these items describe.
        if (addedUsbSerialDevicesIdList.Any())
        {
            _currentlyConnectedDeviceIdList.AddRange(addedUsbSerialDevicesIdList);
        }

        foreach (var removedUsbSerialDeviceId in removedUsbSerialDevicesIdList)
        {
            _currentlyConnectedDeviceIdList.Remove(removedUsbSerialDeviceId);
        }
    }

    /// <summary>
    /// Raises at most two Changed events: Added for entries of channelList with no match in
    /// lastChannelList, then Removed for the reverse. Entries match when connection strings are
    /// equal ignoring case and type signatures are equal. A null lastChannelList makes every
    /// current entry new, and a null channelList makes every previous entry removed.
    /// </summary>
    private void ReportChangesToListeners(ConcurrentBag<CommunicationChannelInformation>? channelList, ConcurrentBag<CommunicationChannelInformation>? lastChannelList)
    {
        if (channelList != null)
        {
            if (channelList.Any())
            {
                var newChannelList = new List<CommunicationChannelInformation>();
                foreach (var channel in channelList)
                {
                    var alreadyExists = lastChannelList?.Any(c =>
                        string.Compare(c?.ConnectionString, channel?.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0
                        && c?.TypeSignature == channel?.TypeSignature
                    );
                    if (alreadyExists != true)
                    {
                        _logger.Debug($"[Serial-Discovery] Serial Port Device Detection: Reporting new channel {channel?.Name}/{channel?.TypeSignature}");
                        newChannelList.Add(channel);
                    }
                }

                if (newChannelList.Any())
                {
                    // Added and Removed are raised as separate events, Added first; an empty side
                    // raises nothing.
                    Changed?.Invoke(this, new CommunicationChannelDiscoveryEventArgs(newChannelList, CommunicationChannelDiscoveryOperation.Added));
                }
            }
        }

        if (lastChannelList != null)
        {
            if (lastChannelList.Any())
            {
                var removedChannelList = new List<CommunicationChannelInformation>();
                foreach (var channel in lastChannelList)
                {
                    var alreadyExists = channelList?.Any(c =>
                        string.Compare(c?.ConnectionString, channel?.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0
                        && c?.TypeSignature == channel?.TypeSignature
                    );

                    if (alreadyExists != true)
                    {
                        _logger.Debug($"[Serial-Discovery] Serial Port Device Detection: Reporting removed channel {channel?.Name}/{channel?.TypeSignature}");
                        removedChannelList.Add(channel);
                    }
                }

                if (removedChannelList.Any())
                {
                    Changed?.Invoke(this, new CommunicationChannelDiscoveryEventArgs(removedChannelList, CommunicationChannelDiscoveryOperation.Removed));
                }
            }
        }
    }

    #endregion
}
