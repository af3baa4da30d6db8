/*
 * Drives one FTDI D2XX device as a communication channel. Open reads the location id or index and
 * the device control options from the connection string. It applies the configured speeds, retries
 * opening the driver until a timeout, purges both buffers and sets the baud rate. It then
 * registers a received-character wait handle and can wait for DSR. StartListening runs a
 * background worker that blocks on that handle and passes each batch of bytes to the data-received
 * listeners. Open, Close, Write and EEPROM access are serialized by _portLocker, and reads by
 * _readLocker. The base class's shared-usage count brackets Open/Close and each single Write.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Timers;
using FTD2XX_NET;
using QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model;
using CommunicationChannelException = QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer.CommunicationChannelException;
using QuareVel.Device.Communication.Windows.Ftdi22x.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using static FTD2XX_NET.FTDI;

namespace QuareVel.Device.Communication.Windows.Ftdi22x.Services.Usb
{
    /// <summary>
    /// The two EEPROM interfaces are served by Load and Store, which read and write the converter's
    /// EEPROM user area.
    /// </summary>
    public class FtdiUniversalSerialBusChannelCommunicationService : CommunicationChannelBaseService,
        ILoadCommunicationChannelEpromService, IStoreCommunicationChannelEpromService
    {
        private readonly IProvideSettingStringBuilderService _connectionStringBuilderService;
        private readonly ILoadConfigurationService<FtdiConfigurationSettings> _usbConfigurationService;
        private readonly IProvideHexDumpService _provideHexDumpService;
        private bool _isInstanceDisposed;
        /// <summary>
        /// Serializes every driver operation except reads: opening, closing, writing and EEPROM
        /// access.
        /// </summary>
        private readonly object _portLocker;
        /// <summary>
        /// Serializes OnChannelDataReceived, so only one read drains the driver's receive buffer at
        /// a time.
        /// </summary>
        private readonly object _readLocker;
        private FTDI _ftdiPort;
        private BackgroundWorker _observeInterfaceWorker;
        /// <summary>
        /// Held by the listener worker for its whole loop. A worker started by a later
        /// StartListening therefore waits until the previous worker leaves its loop.
        /// </summary>
        private readonly object _waitOneLocker;
        /// <summary>
        /// A manual-reset handle that the driver signals when characters arrive. Open recreates it,
        /// and Close and StopListening set it to wake a blocked worker.
        /// </summary>
        private EventWaitHandle _dataReceivedHandle;
        /// <summary>
        /// This field is static, so every channel instance shares it. Write and each read update
        /// it, and it is used only for the byte-rate figure in the receive log.
        /// </summary>
        private static DateTime _lastDataPackageTimeStamp = DateTime.Now;
        public override bool IsOpen => _ftdiPort?.IsOpen == true;
        /// <summary>
        /// The setter applies the baud rate to the driver only if a port object exists, and it
        /// ignores the returned status. It always stores the value and rebuilds the log prefix.
        /// </summary>
        public override CommunicationSpeedType Speed
        {
            get => _speed;
            set
            {
                _ftdiPort?.SetBaudRate((uint)value);
                _speed = value;
                LoggerPrefix = $"[{_usbInfo} Speed {_speed}]";
            }
        }
        /// <summary>
        /// True only while the worker is blocked in WaitOne. Close and StopListening set the handle
        /// only in that state.
        /// </summary>
        private bool _waitingOnDriver;
        private string _usbInfo;
        private CommunicationSpeedType _speed;

        /// <summary>
        /// Each dependency must be non-null, or the constructor throws ArgumentNullException. The
        /// driver object is created only later, in Open.
        /// </summary>
        public FtdiUniversalSerialBusChannelCommunicationService(ILogFactoryService logFactoryService,
            IProvideSettingStringBuilderService connectionStringBuilderService,
            ILoadConfigurationService<FtdiConfigurationSettings> usbConfigurationService,
            IProvideHexDumpService provideHexDumpService)
            : base(logFactoryService)
        {
            _connectionStringBuilderService = connectionStringBuilderService ?? throw new ArgumentNullException(nameof(connectionStringBuilderService));
            _usbConfigurationService = usbConfigurationService ?? throw new ArgumentNullException(nameof(usbConfigurationService));
            _provideHexDumpService = provideHexDumpService ?? throw new ArgumentNullException(nameof(provideHexDumpService));
            _portLocker = new object();
            _readLocker = new object();
            _waitOneLocker = new object();
        }

        /// <summary>
        /// Opens the port; a driver failure throws CommunicationChannelException.
        /// </summary>
        public override bool TryOpen()
        {
            // The result is IsOpen, so when Open returns early because shared usage was refused,
            // the caller gets the current open state instead of an exception.
            Open();
            return IsOpen;
        }

        /// <summary>
        /// These wrappers run the synchronous method on the thread pool. The token only stops a
        /// task that has not started yet; it does not interrupt one that is running.
        /// </summary>
        public override Task<bool> TryOpenAsync(CancellationToken cancellationToken) => Task.Run(TryOpen, cancellationToken);

        public override Task CloseAsync(CancellationToken cancellationToken) => Task.Run(Close, cancellationToken);

        public override Task WriteAsync(byte[] data, CancellationToken cancellationToken) => Task.Run(() => Write(data), cancellationToken);

        /// <summary>
        /// Completes synchronously on the calling thread, and the token is not used.
        /// </summary>
        public override Task<bool> TryGetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, CancellationToken cancellationToken)
            => Task.FromResult(TryGetCommunicationChannelSignal(communicationChannelSignal));

        public override Task SetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, bool value, CancellationToken cancellationToken)
        {
            SetCommunicationChannelSignal(communicationChannelSignal, value);
            return Task.CompletedTask;
        }

        public void Open()
        {
            // A connection string that is null, empty or only whitespace is rejected before any
            // parsing.
            if (string.IsNullOrWhiteSpace(ConnectionString))
            {
                throw new InvalidOperationException("Can't open communication channel since connection string is empty.");
            }

            Logger.Debug($"{LoggerPrefix} Request to open port with connection string \"{ConnectionString}\"");

            // Loads the connection string into the builder, so that the indexer reads below return
            // its values.
            _connectionStringBuilderService.Load(ConnectionString);

            // Takes a shared-usage slot from the base class. If the slot is refused, Open returns
            // without opening anything and without notifying anyone.
            if (!TryPrepareSharedUsage(ConnectionString))
            {
                return;
            }

            // A port that is already open is not set up again; only the Open notification is
            // repeated.
            if (_ftdiPort?.IsOpen == true)
            {
                NotifyChannelStateChangedListeners(CommunicationChannelState.Open);
                return;
            }

            // Each Open gets a fresh manual-reset handle. Because it is manual-reset, ObservePort
            // must reset it after every wake.
            _dataReceivedHandle?.Dispose();
            _dataReceivedHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

            var ftdiIndex = _connectionStringBuilderService[FtdiUsbConnectionStringParameter.InternalDeviceId];
            var usbLocationId = _connectionStringBuilderService[FtdiUsbConnectionStringParameter.UsbLocationId];
            var deviceControlOptions = _connectionStringBuilderService[FtdiUsbConnectionStringParameter.DeviceControlOptions];

            // Options start as None, so a missing key or text that does not parse leaves them at
            // None. Enum.TryParse accepts the integer text that discovery writes as well as enum
            // names.
            DeviceControlOptions = DeviceControlOptions.None;

            if (!string.IsNullOrWhiteSpace(deviceControlOptions))
            {
                if (Enum.TryParse(deviceControlOptions, out DeviceControlOptions parsedOptions))
                {
                    DeviceControlOptions = parsedOptions;
                }
            }

            var configuration = _usbConfigurationService.Load();

            // The location id takes precedence over the index for the log prefix. For example,
            // "8465" parses to 8465 and is shown as "0x2111". Text that does not parse as a uint
            // is shown unchanged.
            if (!string.IsNullOrWhiteSpace(usbLocationId))
            {
                if (uint.TryParse(usbLocationId, out var usbLocationIdValue))
                {
                    _usbInfo = $"FTDI USB Location 0x{usbLocationIdValue:X4} - DCO {(int)DeviceControlOptions}";
                    LoggerPrefix = $"[{_usbInfo}]";
                }
                else
                {
                    _usbInfo = $"FTDI USB Location {usbLocationId} - DCO {(int)DeviceControlOptions}";
                    LoggerPrefix = $"[{_usbInfo}]";
                }
            }
            else if (!string.IsNullOrWhiteSpace(ftdiIndex))
            {
                _usbInfo = $"FTDI Index {ftdiIndex} - DCO {(int)DeviceControlOptions}";
                LoggerPrefix = $"[{_usbInfo}]";
            }

            // Holding the port lock makes the whole open sequence exclusive with Write, Close and
            // EEPROM access.
            lock (_portLocker)
            {
                // The configured speeds become the channel's default and maximum speed; an unset
                // one keeps the channel's value.
                DefaultSpeed = configuration.Speed ?? DefaultSpeed;
                MaxSpeed = configuration.MaxSpeed ?? MaxSpeed;
                // At this point _ftdiPort is null or the previous instance, so this assignment
                // mainly records the speed. The new port's baud rate is set after it opens, below.
                Speed = DefaultSpeed;

                // isDriverportOpen records that the driver handle opened. The finally block uses
                // it to close that handle when a later step fails.
                var isOpenPortSuccessful = false;
                var isDriverportOpen = false;

                try
                {
                    Logger.Debug($"{LoggerPrefix} Opening communication channel. Speed [{Speed}].");

                    _ftdiPort = new FTDI();

                    // The default is 5000 ms when the configuration leaves the timeout unset.
                    var timeoutValueInMilliseconds = configuration.OpenPortDetectionTimeoutInMs ?? 5000;
                    var openPortTimeout = DateTime.Now.AddMilliseconds(timeoutValueInMilliseconds);

                    // FT_DEVICE_NOT_OPENED is retried every 50 ms until the deadline, which gives
                    // about 100 attempts for 5000 ms. Any other non-OK status throws at once.
                    while (!isDriverportOpen)
                    {
                        var result = FT_STATUS.FT_OK;

                        if (!string.IsNullOrWhiteSpace(usbLocationId))
                        {
                            // Convert.ToUInt32 throws FormatException on text that is not a
                            // decimal number. The general catch below releases the shared-usage
                            // slot and rethrows it.
                            result = _ftdiPort.OpenByLocation(Convert.ToUInt32(usbLocationId));
                        }
                        else if (!string.IsNullOrWhiteSpace(ftdiIndex))
                        {
                            result = _ftdiPort.OpenByIndex(Convert.ToUInt32(ftdiIndex));
                        }
                        else
                        {
                            // Reached when the connection string has neither a location id nor an
                            // index. The general catch releases the shared-usage slot and
                            // rethrows.
                            throw new NotSupportedException($"FTDI connection string contains invalid parameters: {ConnectionString}");
                        }

                        switch (result)
                        {
                            case FT_STATUS.FT_OK:
                                isDriverportOpen = true;
                                break;
                            case FT_STATUS.FT_DEVICE_NOT_OPENED:
                                if (DateTime.Now > openPortTimeout)
                                {
                                    Logger.Debug($"{LoggerPrefix} Can't open USB port");
                                    throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_DriverOpenPortFailure, ConnectionString));
                                }

                                Thread.Sleep(50);
                                break;
                            default:
                                Logger.Debug($"{LoggerPrefix} Can't open USB port / status {result}");
                                throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_DriverOpenPortFailure, ConnectionString));
                        }
                    }

                    // Even after FT_OK, the code polls IsOpen every 10 ms for up to 5 seconds
                    // before it gives up.
                    var waitForConnectionOpenTimeout = DateTime.Now.AddSeconds(5);
                    while (!_ftdiPort.IsOpen)
                    {
                        Thread.Sleep(10);

                        if (DateTime.Now > waitForConnectionOpenTimeout)
                        {
                            Logger.Error($"{LoggerPrefix} Open port operation has been requested but driver reported that port is closed.");
                            throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_DriverOpenPortFailure, ConnectionString));
                        }
                    }

                    // Both driver buffers are purged, so no stale bytes are read or sent on the
                    // new session.
                    _ftdiPort.Purge(FT_PURGE.FT_PURGE_RX);
                    _ftdiPort.Purge(FT_PURGE.FT_PURGE_TX);

                    var setBaudRateResult = _ftdiPort.SetBaudRate((uint)Speed);
                    if (setBaudRateResult != FT_STATUS.FT_OK)
                    {
                        Logger.Error($"{LoggerPrefix} Failure while setting baud-rate to {Speed}. Driver reported {setBaudRateResult}");
                        throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_DriverOpenPortFailure, ConnectionString));
                    }

                    // From here on the driver signals _dataReceivedHandle whenever characters
                    // arrive, and ObservePort waits on that handle.
                    _ftdiPort.SetEventNotification(FT_EVENTS.FT_EVENT_RXCHAR, _dataReceivedHandle);

                    // DSR is polled every 500 ms for up to 15 seconds, which is about 30 polls. On
                    // timeout this throws, and the finally block closes the driver handle.
                    if (DeviceControlOptions.HasFlag(DeviceControlOptions.CanDiscoverDevicePresenceByDsrOn))
                    {
                        var waitingForDsrStartTime = DateTime.Now;
                        var waitingForDsrTimeout = waitingForDsrStartTime.AddSeconds(15);
                        while (!TryGetCommunicationChannelSignal(CommunicationChannelSignals.DataSetReady))
                        {
                            var timestamp = DateTime.Now;
                            if (timestamp > waitingForDsrTimeout)
                            {
                                Logger.Error($"{LoggerPrefix} Open port operation has been requested but the expected DSR signal is not availble. Check if device is switched on.");
                                throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_DriverOpenPortFailure, ConnectionString));
                            }

                            var waitedSinceMs = timestamp.Subtract(waitingForDsrStartTime).TotalMilliseconds;
                            Logger.Debug($"{LoggerPrefix} Waiting since {waitedSinceMs:N0} ms for DSR");
                            Thread.Sleep(500);
                        }

                        var dsrStartTime = DateTime.Now;
                        var dsrRequiredAfterMs = dsrStartTime.Subtract(waitingForDsrStartTime).TotalMilliseconds;

                        Logger.Debug($"Got DSR clearance after {dsrRequiredAfterMs:N0} ms");
                    }

                    // Set only after every step has passed. Until then, the finally block treats
                    // the open as failed.
                    isOpenPortSuccessful = true;
                }
                catch (FT_EXCEPTION ex)
                {
                    // Every failure inside the try releases the shared-usage slot taken at the
                    // start of Open.
                    TryReduceSharedUsage(ConnectionString);

                    // IsReady is cleared only on this driver-exception path. The original
                    // exception becomes the inner exception of the one thrown.
                    IsReady = false;
                    Logger.Error(ex, $"{LoggerPrefix} Failure while opening USB port");
                    throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_FailureOpenUSB, ConnectionString), ex);
                }
                catch (Exception)
                {
                    TryReduceSharedUsage(ConnectionString);
                    throw;
                }
                finally
                {
                    // The finally block runs after the catches. It closes the driver handle only
                    // when the handle opened and a later step failed; _ftdiPort stays assigned
                    // either way.
                    if (!isOpenPortSuccessful)
                    {
                        if (isDriverportOpen)
                        {
                            if (_ftdiPort != null && _ftdiPort.IsOpen)
                            {
                                var result = _ftdiPort.Close();

                                Logger.Debug($"{LoggerPrefix} Closing port due to previous error. Result: [{result}]");
                            }
                        }
                    }
                }
            }

            // Runs outside the lock and only on success, because any exception skips it.
            NotifyChannelStateChangedListeners(CommunicationChannelState.Open);
        }

        /// <summary>
        /// Stops the listener, drops subscribers, releases shared usage and closes the driver
        /// handle; Closed may be notified twice when the port is already closed.
        /// </summary>
        public override void Close()
        {
            // The listener is stopped first, so a worker blocked in WaitOne is woken before the
            // port goes away.
            if (DoListenOnPort)
            {
                StopListening();
            }

            RemoveSubscribers();

            // When a port object exists but is already closed, Closed is notified here. The code
            // then continues to release shared usage and call the driver's Close again.
            if (_ftdiPort == null || _ftdiPort.IsOpen == false)
            {
                NotifyChannelStateChangedListeners(CommunicationChannelState.Closed);

                if (_ftdiPort == null)
                {
                    return;
                }
            }

            lock (_portLocker)
            {
                try
                {
                    Logger.Debug($"{LoggerPrefix} Closing port.");

                    // Wakes the worker only while it is blocked in WaitOne. It then sees its flag
                    // cleared and leaves its loop.
                    if (_dataReceivedHandle != null && _waitingOnDriver)
                    {
                        _dataReceivedHandle.Set();
                    }

                    // The shared-usage slot is released before the driver handle is closed.
                    TryReduceSharedUsage(ConnectionString);
                    _ftdiPort.Close();
                    IsReady = false;

                    Thread.Sleep(50);

                    Logger.Debug($"{LoggerPrefix} Port has been closed successfully.");
                }
                catch (FT_EXCEPTION ex)
                {
                    throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_ClosingCommunicationChannel, ConnectionString), ex);
                }
            }

            NotifyChannelStateChangedListeners(CommunicationChannelState.Closed);
        }

        public override void Write(byte[] rawData)
        {
            // Both checks throw InvalidOperationException before the lock is taken.
            if (_ftdiPort == null)
            {
                throw new InvalidOperationException("Communication channel is undefined!");
            }

            if (_ftdiPort.IsOpen == false)
            {
                throw new InvalidOperationException("Communication channel is not open!");
            }

            // Write data
            uint byteWritten = 0;

            lock (_portLocker)
            {
                // Every write takes its own shared-usage slot, and the finally block releases it.
                // If the slot is refused, the data is dropped without an error.
                var isSharableChannelAvailableForWrite = TryPrepareSharedUsage(ConnectionString);
                if (!isSharableChannelAvailableForWrite)
                {
                    return;
                }

                try
                {
                    // A null rawData fails here with NullReferenceException, which the general
                    // catch logs and rethrows.
                    Logger.Debug($"{LoggerPrefix} Sending out [{rawData.Length}] bytes on communication channel. Dump [{_provideHexDumpService.GetHexDump(rawData)}]");
                    // A failed driver status or a partial write is reported as an error.
                    var writeResult = _ftdiPort.Write(rawData, rawData.Length, ref byteWritten);
                    if (writeResult != FT_STATUS.FT_OK || byteWritten != rawData.Length)
                    {
                        Logger.Error($"{LoggerPrefix} Failure while writing to communication channel. Driver reported {writeResult}, wrote [{byteWritten}] of [{rawData.Length}] bytes.");
                        // This exception is not an FT_EXCEPTION, so the general catch below logs
                        // it a second time and rethrows it.
                        throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_ClosingCommunicationChannel, ConnectionString));
                    }
                    Logger.Debug($"{LoggerPrefix} Sent out [{rawData.Length}] bytes on communication channel. Dump [{_provideHexDumpService.GetHexDump(rawData)}]");

                    _lastDataPackageTimeStamp = DateTime.Now;
                }
                catch (FT_EXCEPTION ex)
                {
                    Logger.Error(ex, $"{LoggerPrefix} Failure while writing to communication channel.");
                    throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_ClosingCommunicationChannel, ConnectionString), ex);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"{LoggerPrefix} Can't write to communication channel.");
                    throw;
                }
                finally
                {
                    // The slot is released on success and on every failure, but not when
                    // ConnectionString is null.
                    if (ConnectionString != null)
                    {
                        TryReduceSharedUsage(ConnectionString);
                    }
                }
            }
        }

        public override void StartListening()
        {
            // Does nothing when listening is already on.
            if (!DoListenOnPort)
            {
                // CancelAsync only sets CancellationPending, which ObservePort never reads. The
                // previous worker ends only when it leaves its loop, and the new worker waits on
                // _waitOneLocker until then.
                _observeInterfaceWorker?.CancelAsync();

                DoListenOnPort = true;

                _observeInterfaceWorker = new BackgroundWorker
                {
                    WorkerSupportsCancellation = true,
                };

                _observeInterfaceWorker.DoWork += ObservePort;

                _observeInterfaceWorker.RunWorkerAsync();
            }
        }

        public override void StopListening()
        {
            // Without a handle, that is, if Open never ran, nothing changes and DoListenOnPort
            // stays as it was.
            if (_dataReceivedHandle != null)
            {
                // The handle is set only when a worker is blocked on it. If the handle has already
                // been disposed, the ObjectDisposedException is logged instead of thrown.
                if (_waitingOnDriver)
                {
                    try
                    {
                        _dataReceivedHandle.Set();
                    }
                    catch (ObjectDisposedException)
                    {
                        Logger.Debug($"{LoggerPrefix} Driver already reported a signal");
                    }
                }

                DoListenOnPort = false;
            }
        }

        /// <summary>
        /// Returns false when the port is closed or the modem-status call fails. Only DataSetReady
        /// can be true: it is read from bit 0x20 of the modem status, the DSR bit in D2XX. Every
        /// other signal always yields false.
        /// </summary>
        public override bool TryGetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal)
        {
            if (_ftdiPort?.IsOpen != true)
            {
                return false;
            }

            byte modemStatus = 0;
            var modemStatusResult = _ftdiPort.GetModemStatus(ref modemStatus);
            if (modemStatusResult != FT_STATUS.FT_OK)
            {
                Logger.Error($"{LoggerPrefix} Failure while getting pin state. Driver reported {modemStatusResult}");
                return false;
            }

            return communicationChannelSignal == CommunicationChannelSignals.DataSetReady && (modemStatus & 0x20) != 00;
        }

        public override void SetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal, bool value)
        {
        }

        private void ObservePort(object sender, DoWorkEventArgs e)
        {
            Logger.Debug($"{LoggerPrefix} Listening on port");

            // The lock is held for the worker's whole lifetime, so at most one worker runs the
            // loop at a time.
            lock (_waitOneLocker)
            {
                // Returns at once if Open never created the handle.
                if (_dataReceivedHandle == null)
                {
                    return;
                }

                while (DoListenOnPort)
                {
                    try
                    {
                        _waitingOnDriver = true;
                        // Blocks until the driver signals received characters, or until Close or
                        // StopListening sets the handle.
                        _dataReceivedHandle.WaitOne();
                        _waitingOnDriver = false;
                        // The handle is reset before reading, so characters that arrive during the
                        // read signal it again.
                        _dataReceivedHandle.Reset();
                        // This also runs after a wake from Close or StopListening. It then returns
                        // without notifying when the port is closed or has no bytes.
                        OnChannelDataReceived();
                    }
                    catch (OperationCanceledException)
                    {
                        // Exceptions are only logged, and the loop goes on as long as
                        // DoListenOnPort is true.
                        Logger.Error($"{LoggerPrefix} Cancel communication on port.");
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, $"{LoggerPrefix} Failure while reading.");
                    }
                }
            }

            Logger.Debug($"{LoggerPrefix} Stopped listening on port");
        }

        /// <summary>
        /// Works only when clearAllResources is true, and only once. The port is closed and the
        /// handle disposed only if the port is open at that moment.
        /// </summary>
        protected override void Dispose(bool clearAllResources)
        {
            if (clearAllResources)
            {
                if (!_isInstanceDisposed)
                {
                    Logger.Debug($"{LoggerPrefix} Requested disposing instance for communication channel.");

                    if (_ftdiPort != null)
                    {
                        lock (_portLocker)
                        {
                            if (IsOpen)
                            {
                                Logger.Debug($"{LoggerPrefix} Disposing instance for communication channel.");

                                // Clearing the flag first makes Close skip StopListening. Close
                                // itself still wakes a blocked worker through the handle.
                                DoListenOnPort = false;

                                Close();

                                _dataReceivedHandle.Dispose();
                            }
                        }
                    }

                    _isInstanceDisposed = true;
                }
            }
        }

        public override string ToString()
        {
            // Returns the raw connection string, which may be null before one is set.
            return ConnectionString;
        }

        /// <summary>
        /// Reads the user area of the open converter's EEPROM.
        /// </summary>
        public (bool, byte[]) Load()
        {
            lock (_portLocker)
            {
                uint userAreaSize = 0;
                // Returns (false, null) when the port is closed or the user-area size query fails.
                if (_ftdiPort?.IsOpen != true || _ftdiPort.EEUserAreaSize(ref userAreaSize) != FT_STATUS.FT_OK)
                {
                    return (false, null);
                }

                // The buffer is sized to the whole user area, and the result is trimmed to the
                // bytes actually read. For example, with a size of 48 and 20 bytes read, 20 bytes
                // are returned.
                var userArea = new byte[userAreaSize];
                uint bytesRead = 0;
                return _ftdiPort.EEReadUserArea(userArea, ref bytesRead) == FT_STATUS.FT_OK
                    ? (true, userArea.Take((int)bytesRead).ToArray())
                    : (false, null);
            }
        }

        /// <summary>
        /// Writes the user area of the open converter's EEPROM.
        /// </summary>
        public bool Store(byte[] epromRawData)
        {
            lock (_portLocker)
            {
                // Returns false when the port is closed or the driver reports a non-OK status.
                return _ftdiPort?.IsOpen == true && _ftdiPort.EEWriteUserArea(epromRawData) == FT_STATUS.FT_OK;
            }
        }

        private void OnChannelDataReceived()
        {
            if (_ftdiPort == null)
            {
                return;
            }

            byte[] result = null;
            uint byteAvailable = 0;
            uint readBytes = 0;

            // The ticks before and after taking _readLocker give the lock wait time shown in the
            // receive log.
            var ticksBeforeLockStart = DateTime.Now.Ticks;
            lock (_readLocker)
            {
                var ticksAfterLockStart = DateTime.Now.Ticks;
                try
                {
                    if (_ftdiPort.IsOpen)
                    {
                        var availBytesResult = _ftdiPort.GetRxBytesAvailable(ref byteAvailable);
                        // When the driver reports a non-OK status or no pending bytes, the method
                        // returns without notifying anyone.
                        if (availBytesResult != FT_STATUS.FT_OK || byteAvailable == 0)
                        {
                            return;
                        }

                        var previousPackageReceivedTimeStamp = _lastDataPackageTimeStamp;
                        _lastDataPackageTimeStamp = DateTime.Now;

                        // The rate is the pending bytes over the time since the last send or
                        // receive of any instance. For example, 64 bytes after 20 ms gives 64 / 20
                        // * 1000 = 3200 bytes/s. A zero interval logs Infinity.
                        var timespan = _lastDataPackageTimeStamp.Subtract(previousPackageReceivedTimeStamp).TotalMilliseconds;
                        var byteRate = byteAvailable / timespan * 1000;

                        Logger.Debug($"{LoggerPrefix} Waited for lock {ticksAfterLockStart - ticksBeforeLockStart} ticks [{byteAvailable} bytes] [{byteRate} bytes/s] ");

                        var rawData = new byte[byteAvailable];

                        // Asks for every pending byte but copies only readBytes of them. A non-OK
                        // read status leaves result null, so nothing is notified and nothing is
                        // thrown.
                        var readResult = _ftdiPort.Read(rawData, byteAvailable, ref readBytes);
                        if (readResult == FT_STATUS.FT_OK)
                        {
                            if (readBytes == 0)
                            {
                                return;
                            }

                            result = new byte[readBytes];
                            Array.Copy(rawData, result, readBytes);

                            Logger.Debug($"{LoggerPrefix} Received data. Dump [{_provideHexDumpService.GetHexDump(result)}]");
                        }
                    }

                    if (result != null && result.Any())
                    {
                        // Listeners run while _readLocker is held, so the next read waits until
                        // they return.
                        NotifyChannelDataReceivedListener(result);
                    }
                }
                catch (FT_EXCEPTION ex)
                {
                    // A driver exception is wrapped and thrown to ObservePort, which logs it and
                    // keeps listening.
                    throw new CommunicationChannelException(string.Format(Resources.UniversalSerialBusChannel_ChannelReadingError, ConnectionString), ex);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"{LoggerPrefix} Can't read from communication channel.");
                    throw;
                }
            }
        }
    }
}
