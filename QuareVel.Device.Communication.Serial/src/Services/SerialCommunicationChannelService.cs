/*
 * Drives one serial port behind the channel abstraction of the base service. Opening loads the
 * connection string into the setting builder and reads the port name from it. It then builds a
 * SerialPort at the current Speed, attaches the receive handler when listening is on, and reports
 * Open. Closing stops listening, closes and drops the port and reports Closed. Writes and closes
 * share _serialPortLocker, while port creation and the receive guard use _serialPortReadLocker.
 * Received bytes are drained in the DataReceived handler into chunks of at most 65536 bytes and
 * passed to the base listener notification, and each synchronous method has an async twin that
 * runs the blocking port call in Task.Run.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer;
using CommunicationChannelSignals = QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelSignals;
using CommunicationChannelState = QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel.CommunicationChannelState;
using QuareVel.Device.Communication.Serial.Model;
using QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Settings.Contracts.Services;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;

namespace QuareVel.Device.Communication.Serial.Services;

/// <summary>
///     Provides methods to communicate via serial port.
/// </summary>
internal class SerialCommunicationChannelService : CommunicationChannelBaseService
{
    /// <summary>
    /// Parses the connection string. The port name is read from it by key on open and read again on
    /// close.
    /// </summary>
    private readonly IProvideSettingStringBuilderService _connectionStringBuilderService;
    private readonly IProvideHexDumpService _provideHexDumpService;
    /// <summary>
    /// Null until an open creates the port and again after a close; IsOpen, the signal getters, the
    /// writes and the receive loop all check it before use.
    /// </summary>
    private SerialPort? _serialPort;
    /// <summary>
    /// Set from the connection string on open and cleared after a successful close; IsPortAlive
    /// compares it with the port names the system currently lists.
    /// </summary>
    private string? _serialPortName;

    /// <summary>
    /// Held around both writing and closing, so a close cannot run in the middle of a write.
    /// </summary>
    private readonly object _serialPortLocker;
    /// <summary>
    /// Held while the open methods create the port and while the receive handler sets or clears
    /// _isReceiving.
    /// </summary>
    private readonly object _serialPortReadLocker;

    /// <summary>
    ///     Gets a value indicating whether connection channel is open.
    /// </summary>
    public override bool IsOpen => _serialPort?.IsOpen ?? false;

    /// <summary>
    /// Set and cleared under _serialPortReadLocker. An event that arrives while a drain loop runs
    /// returns at once, and the running loop still reads those bytes because it rereads BytesToRead
    /// on each pass.
    /// </summary>
    private bool _isReceiving; // Stops parallel handling of incoming data

    public SerialCommunicationChannelService(ILogFactoryService logFactoryService,
        IProvideSettingStringBuilderService connectionStringBuilderService, IProvideHexDumpService provideHexDumpService,
        ILoadConfigurationService<SerialCommunicationSettings> serialCommunicationSettingsService)
        : base(logFactoryService)
    {
        // The settings are loaded once, here. A null Speed in them keeps the base DefaultSpeed as
        // both the default and the current speed.
        if (serialCommunicationSettingsService is null) throw new ArgumentNullException(nameof(serialCommunicationSettingsService));
        // The port opens at the configured speed unless a caller sets another before opening.
        DefaultSpeed = Speed = serialCommunicationSettingsService.Load().Speed ?? DefaultSpeed;
        _connectionStringBuilderService = connectionStringBuilderService ?? throw new ArgumentNullException(nameof(connectionStringBuilderService));
        _provideHexDumpService = provideHexDumpService ?? throw new ArgumentNullException(nameof(provideHexDumpService));
        _serialPortLocker = new object();
        _serialPortReadLocker = new object();
    }
    
    /// <summary>
    ///     Tries open connection with its current connection string.
    /// </summary>
    /// <returns>True on success.</returns>
    public override bool TryOpen()
    {
        // An empty or whitespace connection string is a caller error and throws. A connection
        // string that has no port name returns false further down instead.
        if (string.IsNullOrWhiteSpace(ConnectionString))
        {
            throw new InvalidOperationException(
                "Can't open communication channel since connection string is empty.");
        }

        // Must run before the port-name lookup, because the builder's indexer reads from the
        // string loaded here.
        _connectionStringBuilderService.Load(ConnectionString);
        
        if (!TryPrepareSharedUsage(ConnectionString))
        {
            // If shared, assume we are already open
            return true;
        }
        
        _serialPortName = _connectionStringBuilderService[SerialConnectionStringParameter.PortName];

        // Stop, if no port to open is defined.
        if (string.IsNullOrWhiteSpace(_serialPortName))
        {
            // Returning false sends no state notification and leaves any earlier port object
            // untouched.
            return false;
        }

        if (!string.IsNullOrWhiteSpace(_serialPortName))
        {
            // Every later log line of this channel is tagged with the port name.
            LoggerPrefix = $"[Serial {_serialPortName}]";
        }

        // An already open port is kept as it is, with its speed and handler, and listeners are
        // told Open again.
        if (_serialPort?.IsOpen ?? false)
        {
            NotifyChannelStateChangedListeners(CommunicationChannelState.Open);
            return true;
        }

        Logger.Debug("{0} Opening communication channel {1} with {2}.", LoggerPrefix, _serialPortName, Speed);

        lock (_serialPortReadLocker)
        {
            try
            {
                // ReceivedBytesThreshold = 1 makes DataReceived fire as soon as any byte is
                // buffered. The 500 ms timeouts bound how long a blocking Read or Write waits
                // before it throws a TimeoutException.
                _serialPort = new SerialPort(_serialPortName, (int)Speed)
                {
                    Encoding = Encoding.UTF8,
                    ReadBufferSize = 4096,
                    WriteBufferSize = 4096,
                    ReadTimeout = 500,
                    WriteTimeout = 500,
                    Handshake = Handshake.None,
                    DtrEnable = true,
                    ReceivedBytesThreshold = 1,
                };
                // The handler is attached here, before Open, only when an earlier StartListening
                // set DoListenOnPort.
                if (DoListenOnPort)
                {
                    _serialPort.DataReceived += OnChannelDataReceived;
                }

                _serialPort.Open();
                // Bytes left in the driver buffers from before the open are dropped, so reads
                // start from data that arrives after the open.
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"{LoggerPrefix} Failure while opening serial port.");
                // Any failure from building or opening the port surfaces as
                // CommunicationChannelException. The original exception is logged but not passed
                // along as inner exception.
                throw new CommunicationChannelException(string.Format(CultureInfo.InvariantCulture,
                    Resource.SerialCommunicationChannel_CantConnectToInterface,
                    _serialPortName));
            }
        }

        NotifyChannelStateChangedListeners(CommunicationChannelState.Open);
        return true;
    }
    
    /// <summary>
    ///     Tries open connection with its current connection string.
    /// </summary>
    /// <returns>True on success.</returns>
    public override async Task<bool> TryOpenAsync(CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(ConnectionString))
        {
            throw new InvalidOperationException(
                "Can't open communication channel since connection string is empty.");
        }

        _connectionStringBuilderService.Load(ConnectionString);
        
        if (!TryPrepareSharedUsage(ConnectionString))
        {
            // If shared, assume we are already open
            return true;
        }

        // Cancellation is honoured up to here and by Task.Run before its delegate starts. Once the
        // port is being created, the open runs to completion.
        cancellationToken.ThrowIfCancellationRequested();

        _serialPortName = _connectionStringBuilderService[SerialConnectionStringParameter.PortName];

        // Stop, if no port to open is defined.
        if (string.IsNullOrWhiteSpace(_serialPortName))
        {
            return false;
        }

        if (!string.IsNullOrWhiteSpace(_serialPortName))
        {
            LoggerPrefix = $"[Serial {_serialPortName}]";
        }

        if (_serialPort?.IsOpen ?? false)
        {
            await NotifyChannelStateChangedListenersAsync(CommunicationChannelState.Open, cancellationToken);
            return true;
        }

        Logger.Debug("{0} Opening communication channel {1} with {2}.", LoggerPrefix, _serialPortName, Speed);

        // The blocking construction and Open run on the thread pool. A
        // CommunicationChannelException thrown inside comes back out through this await.
        if (!await Task.Run(() =>
            {
                lock (_serialPortReadLocker)
                {
                    try
                    {
                        _serialPort = new SerialPort(_serialPortName, (int)Speed)
                        {
                            Encoding = Encoding.UTF8,
                            ReadBufferSize = 4096,
                            WriteBufferSize = 4096,
                            ReadTimeout = 500,
                            WriteTimeout = 500,
                            Handshake = Handshake.None,
                            DtrEnable = true,
                            ReceivedBytesThreshold = 1,
                        };
                        if (DoListenOnPort)
                        {
                            _serialPort.DataReceived += OnChannelDataReceived;
                        }

                        _serialPort.Open();
                        _serialPort.DiscardInBuffer();
                        _serialPort.DiscardOutBuffer();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, $"{LoggerPrefix} Failure while opening serial port.");
                        throw new CommunicationChannelException(string.Format(CultureInfo.InvariantCulture,
                            Resource.SerialCommunicationChannel_CantConnectToInterface,
                            _serialPortName ?? "Unknown"));
                    }
                }

                return true;
            },
            cancellationToken))
        {
            return false;
        }

        await NotifyChannelStateChangedListenersAsync(CommunicationChannelState.Open, cancellationToken);
        return true;
    }

    /// <summary>
    ///     Closes connection.
    /// </summary>
    public override void Close()
    {
        // Listening is turned off before the port is touched. The receive loop checks
        // DoListenOnPort on each pass, so it stops reading during the close.
        if (DoListenOnPort)
        {
            StopListening();
        }

        RemoveSubscribers();

        // A port that was never opened or is already closed still reports Closed. In that case
        // _serialPort and _serialPortName are left as they are.
        if (_serialPort?.IsOpen != true)
        {
            NotifyChannelStateChangedListeners(CommunicationChannelState.Closed);
            return;
        }

        if (_serialPort?.IsOpen ?? false)
        {
            // The name is reread from the connection string, so IsPortAlive checks the configured
            // port.
            _serialPortName = _connectionStringBuilderService[SerialConnectionStringParameter.PortName];

            Logger.Debug($"{LoggerPrefix} Closing communication channel [{_serialPort?.BytesToRead} bytes in queue]");
            try
            {
                // If the system no longer lists the port, Close is not called on it. The finally
                // still drops the reference, and Closed is still reported.
                if (IsPortAlive())
                {
                    lock (_serialPortLocker)
                    {
                        _serialPort?.Close();
                    }

                    Thread.Sleep(50);
                    Logger.Debug($"{LoggerPrefix} Communication channel has been closed successfully.");
                }
                else
                {
                    Logger.Info($"{LoggerPrefix} It seems that the cable for communication channel has been plugged out.");
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, $"{LoggerPrefix} Failure while closing Port!");
                // Thrown from the catch, so the finally still clears _serialPort. However,
                // _serialPortName stays set and no Closed notification is sent.
                throw new CommunicationChannelException(string.Format(CultureInfo.InvariantCulture,
                    Resource.SerialCommunicationChannel_CantCloseInterface,
                    ConnectionString), exception);
            }
            finally
            {
                lock (_serialPortLocker)
                {
                    _serialPort = null;
                }
            }
        }

        _serialPortName = null;

        NotifyChannelStateChangedListeners(CommunicationChannelState.Closed);
    }
    
    /// <summary>
    ///     Closes connection.
    /// </summary>
    public override async Task CloseAsync(CancellationToken cancellationToken)
    {
        if (DoListenOnPort)
        {
            StopListening();
        }

        RemoveSubscribers();

        if (_serialPort?.IsOpen != true)
        {
            await NotifyChannelStateChangedListenersAsync(CommunicationChannelState.Closed, cancellationToken);
            return;
        }

        if (_serialPort?.IsOpen ?? false)
        {
            _serialPortName = _connectionStringBuilderService[SerialConnectionStringParameter.PortName];

            Logger.Debug($"{LoggerPrefix} Closing communication channel [{_serialPort?.BytesToRead} bytes in queue]");
            try
            {
                if (IsPortAlive())
                {
                    // Only the Close call moves to the thread pool. A cancelled token makes
                    // Task.Run throw, and the catch below wraps that into
                    // CommunicationChannelException like any other close failure.
                    await Task.Run(() =>
                    {
                        lock (_serialPortLocker)
                        {
                            _serialPort?.Close();
                        }
                    }, cancellationToken);

                    Thread.Sleep(50);
                    Logger.Debug($"{LoggerPrefix} Communication channel has been closed successfully.");
                }
                else
                {
                    Logger.Info($"{LoggerPrefix} It seems that the cable for communication channel has been plugged out.");
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, $"{LoggerPrefix} Failure while closing Port!");
                throw new CommunicationChannelException(string.Format(CultureInfo.InvariantCulture,
                    Resource.SerialCommunicationChannel_CantCloseInterface,
                    ConnectionString), exception);
            }
            finally
            {
                lock (_serialPortLocker)
                {
                    _serialPort = null;
                }
            }
        }

        _serialPortName = null;

        await NotifyChannelStateChangedListenersAsync(CommunicationChannelState.Closed, cancellationToken);
    }

    /// <summary>
    ///     Starts handling data-receive-event from connection.
    /// </summary>
    public override void StartListening()
    {
        // The early return keeps the handler from being attached twice when StartListening is
        // called again.
        if (DoListenOnPort)
        {
            return;
        }

        // If listening starts before a port exists, only the flag is set and no handler is
        // attached; TryOpen attaches it when it creates the port.
        if (_serialPort is not null)
        {
            _serialPort.DataReceived += OnChannelDataReceived;
        }

        DoListenOnPort = true;
    }

    /// <summary>
    ///     Stops handling data-receive-event from connection.
    /// </summary>
    public override void StopListening()
    {
        // The flag is cleared before detaching. A drain loop already running in
        // OnChannelDataReceived therefore leaves the loop at its next check.
        DoListenOnPort = false;

        if (_serialPort is not null)
        {
            _serialPort.DataReceived -= OnChannelDataReceived;
        }
    }

    /// <summary>
    ///     Try to retrieve the requested signal via communication.
    /// </summary>
    public override bool TryGetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal)
    {
        // The requested signal is not examined. Every request returns the DSR line state, or false
        // while no port is open.
        if (_serialPort is null || !_serialPort.IsOpen)
        {
            return false;
        }

        return _serialPort.DsrHolding;
    }
    
    /// <summary>
    ///     Try to retrieve the requested signal via communication.
    /// </summary>
    public override Task<bool> TryGetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, CancellationToken cancellationToken)
    {
        // Uses the same DSR rule as the synchronous getter and returns it as an already completed
        // task.
        if (_serialPort is null || !_serialPort.IsOpen)
        {
            return Task.FromResult(false);
        }

        return Task.FromResult(_serialPort.DsrHolding);
    }

    /// <summary>
    ///     Sets the requested signal; not supported on serial port.
    /// </summary>
    public override void SetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal, bool value)
    {
        // Do nothing...
    }

    /// <summary>
    ///     Sets the requested signal; not supported on serial port.
    /// </summary>
    public override Task SetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, bool value, CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    ///     Writes data to connection.
    /// </summary>
    /// <param name="data">Data to write.</param>
    public override void Write(byte[] data)
    {
        // An empty array returns before the port state is checked, so writing nothing to a closed
        // port does not throw. A null array makes Any throw ArgumentNullException.
        if (!data.Any())
        {
            return;
        }

        if (_serialPort is not { IsOpen: true })
        {
            throw new InvalidOperationException(Resource.SerialCommunicationChannel_PortNotOpen);
        }

        // Besides IsOpen, the port name must still be in the system port list. A port whose device
        // has gone away throws here as not open.
        if (!IsPortAlive())
        {
            throw new InvalidOperationException(Resource.SerialCommunicationChannel_PortNotOpen);
        }

        // ToArray makes a copy, so the bytes logged and written are those present at this point.
        var dataToWrite = data.ToArray();

        lock (_serialPortLocker)
        {
            try
            {
                // Liveness is checked again inside the lock, since the port may vanish while
                // waiting for it. If it has, the write is skipped with only an info log and no
                // exception.
                if (IsPortAlive())
                {
                    Logger.Debug($"{LoggerPrefix} Sending out {dataToWrite.Length} bytes. Dump: {_provideHexDumpService.GetHexDump(dataToWrite, "0x")}");
                    _serialPort?.Write(dataToWrite, 0, dataToWrite.Length);
                    Logger.Debug($"{LoggerPrefix} Sent out {dataToWrite.Length} bytes. Dump: {_provideHexDumpService.GetHexDump(dataToWrite, "0x")}");
                }
                else
                {
                    Logger.Info($"{LoggerPrefix} Communication interrupted. It seems that the cable for interface has been plugged out.");
                }
            }
            catch (Exception exception)
            {
                // Any write failure, such as a 500 ms write timeout, is wrapped with the original
                // as inner exception.
                throw new CommunicationChannelException(string.Format(CultureInfo.InvariantCulture,
                    Resource.SerialCommunicationChannel_CantWriteToInterface, _serialPortName),
                    exception);
            }
        }
    }
    
    /// <summary>
    ///     Writes data to connection.
    /// </summary>
    /// <param name="data">Data to write.</param>
    public override async Task WriteAsync(byte[] data, CancellationToken cancellationToken)
    {
        if (!data.Any())
        {
            return;
        }

        if (_serialPort?.IsOpen != true)
        {
            throw new InvalidOperationException(Resource.SerialCommunicationChannel_PortNotOpen);
        }

        if (!IsPortAlive())
        {
            throw new InvalidOperationException(Resource.SerialCommunicationChannel_PortNotOpen);
        }

        var dataToWrite = data.ToArray();
        
        // Cancellation is checked here and by Task.Run before its delegate starts; a write already
        // under way is not interrupted.
        cancellationToken.ThrowIfCancellationRequested();

        await Task.Run(() =>
        {
            lock (_serialPortLocker)
            {
                try
                {
                    if (IsPortAlive())
                    {
                        Logger.Debug($"{LoggerPrefix} Sending out {dataToWrite.Length} bytes. Dump:  {_provideHexDumpService.GetHexDump(dataToWrite, "0x")}");
                        _serialPort?.Write(dataToWrite, 0, dataToWrite.Length);
                        Logger.Debug($"{LoggerPrefix} Sent out {dataToWrite.Length} bytes. Dump: {_provideHexDumpService.GetHexDump(dataToWrite, "0x")}");
                    }
                    else
                    {
                        Logger.Info($"{LoggerPrefix} Communication interrupted. It seems that the cable for interface has been plugged out.");
                    }
                }
                catch (Exception exception)
                {
                    throw new CommunicationChannelException(string.Format(CultureInfo.InvariantCulture,
                            Resource.SerialCommunicationChannel_CantWriteToInterface, _serialPortName),
                        exception);
                }
            }
        }, cancellationToken);
    }

    /// <summary>
    ///     Disposes managed and unmanaged data.
    /// </summary>
    /// <param name="disposing">
    ///     True, if managed and unmanaged resources should disposed. False, if only
    ///     unmanaged resources should be disposed.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (IsDisposed)
        {
            return;
        }

        // The port is disposed after the base dispose, whatever the value of disposing.
        base.Dispose(disposing);

        _serialPort?.Dispose();
    }

    /// <summary>
    ///     Handles data-receive-event from connection.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="eventArgs">Data.</param>
    private void OnChannelDataReceived(object sender, SerialDataReceivedEventArgs eventArgs)
    {
        // This unlocked check is only a quick exit. The check under the lock decides, so two
        // events racing past here still start just one drain loop.
        if (_isReceiving)
        {
            Logger.Debug("Returning because already receiving");
            return;
        }

        lock (_serialPortReadLocker)
        {
            if (_isReceiving)
            {
                return;
            }

            _isReceiving = true;
        }
        
        
        try
        {
            // Bytes collect in a 64 KiB buffer; each time it fills, a full 65536-byte copy is sent
            // and filling restarts at zero. Example: 70000 pending bytes go out as one 65536-byte
            // chunk in the loop and one 4464-byte chunk after it.
            byte[] buffer = new byte[65536];
            int offset = 0;
            int bytesToRead;

            // Rereads BytesToRead on each pass. The loop stops when nothing is pending, listening
            // was stopped, or the port was closed or dropped; bytes that arrive later raise a new
            // event.
            while (DoListenOnPort && _serialPort is not null && _serialPort.IsOpen && (bytesToRead = _serialPort.BytesToRead) > 0)
            {
                // readSize is capped by the room left in the buffer, so offset never passes 65536.
                // Read may return fewer bytes than asked for.
                int readSize = Math.Min(bytesToRead, 65536 - offset);
                int bytesRead = _serialPort.Read(buffer, offset, readSize);
                offset += bytesRead;

                if (offset == 65536)
                {
                    byte[] dataToSend = new byte[65536];
                    Array.Copy(buffer, 0, dataToSend, 0, 65536);
                    Logger.Debug("{0} Received {1} bytes: {2}", LoggerPrefix, 65536, _provideHexDumpService.GetHexDump(dataToSend));
                    InformChannelDataReceivedListener(dataToSend);
                    Array.Clear(buffer, 0, 65536);
                    offset = 0;
                }
            }

            // Whatever is left short of a full buffer goes out as one exactly sized array; nothing
            // is sent when no byte was read.
            if (offset > 0)
            {
                byte[] dataToSend = new byte[offset];
                Array.Copy(buffer, 0, dataToSend, 0, offset);
                Logger.Debug("{0} Received {1} bytes: {2}", LoggerPrefix, offset, _provideHexDumpService.GetHexDump(dataToSend));
                InformChannelDataReceivedListener(dataToSend);
            }
        }
        catch (Exception ex) when (!DoListenOnPort || _serialPort is not { IsOpen: true })
        {
            // Reached only when the filter finds listening off or the port no longer open, as
            // after a close; any other exception passes on to the raiser of the event.
            Logger.Debug($"{LoggerPrefix} Receive ended because the port was closed: {ex.Message}");
        }
        finally
        {
            lock (_serialPortReadLocker)
            {
                // Cleared in finally, so a failed drain does not block every later event.
                _isReceiving = false;
            }
        }
    }
    
    /// <summary>
    ///     Informs data-receive-event-listener.
    /// </summary>
    private void InformChannelDataReceivedListener(byte[] rawData)
    {
        // Null or empty chunks are dropped, so listeners are notified only with data.
        if (rawData == null || rawData.Length == 0)
        {
            return;
        }

        NotifyChannelDataReceivedListener(rawData);
    }
    
    /// <summary>
    ///     Check whether serial port is still available
    /// </summary>
    /// <returns>True, if port is still available.</returns>
    private bool IsPortAlive()
    {
        if (_serialPort is null)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(_serialPortName))
        {
            return false;
        }

        // GetPortNames is queried on every call, and a write calls this twice. String Equals is
        // ordinal and case-sensitive, so the name must match the system listing exactly.
        return SerialPort.GetPortNames().Any(p => p.Equals(_serialPortName));
    }
}
