using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.Device.Communication.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Device.Communication.TransportLayer.CommunicationLayer.Services;

/// <summary>
///     Describes a communication channel.
/// </summary>
public abstract class CommunicationChannelBaseService :
    ICommunicationChannelService
{
    /// <summary>
    ///     Track de number of communications scopes that have open the channel, so if the number is zero then the channel can be closed.
    /// </summary>
    private int _openCommunicationScopes;

    /// <summary>
    ///     Logger prefix information.
    /// </summary>
    protected string LoggerPrefix = "[CommunicationChannelBase]";

    /// <summary>
    ///     The logger.
    /// </summary>
    protected readonly ILogger Logger;

    /// <summary>
    ///     This class is to allow multiple communication scopes to independently open/close a communication channel.
    /// </summary>
    private readonly object _communicationScopeLocker = new();

    /// <summary>
    ///     Whether to listener is port or not.
    /// </summary>
    protected bool DoListenOnPort;

    /// <summary>
    ///     Whether the instance has already been disposed.
    /// </summary>
    protected bool IsDisposed;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CommunicationChannelBaseService" /> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    protected CommunicationChannelBaseService(ILogFactoryService logFactoryService)
    {
        if (logFactoryService is null) throw new ArgumentNullException(nameof(logFactoryService));
        Logger = logFactoryService.Create(DeviceCommunicationConstants.LoggerName);
    }

    /// <summary>
    ///     Tries to open the communication channel.
    /// </summary>
    /// <returns>Whether the port was open or not.</returns>
    public abstract bool TryOpen();

    /// <summary>
    ///     Tries to open the communication channel asynchronously.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token to abort the organize request.</param>
    /// <returns>Whether the port was open or not.</returns>
    public abstract Task<bool> TryOpenAsync(CancellationToken cancellationToken);

    /// <summary>
    ///     True if the channel is open.
    /// </summary>
    public abstract bool IsOpen { get; }

    /// <summary>
    ///     Closes the communication channel.
    /// </summary>
    public abstract void Close();

    /// <summary>
    ///     Closes the communication channel asynchronously.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token to abort the organize request.</param>
    public abstract Task CloseAsync(CancellationToken cancellationToken);

    /// <summary>
    ///     Writes the data into communication channel.
    /// </summary>
    /// <param name="data">The data.</param>
    public abstract void Write(byte[] data);

    /// <summary>
    ///     Writes the data into communication channel asynchronous.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="cancellationToken">The cancellation token to abort the organize request.</param>
    public abstract Task WriteAsync(byte[] data, CancellationToken cancellationToken);

    /// <summary>
    ///     Gets communication channel's signal.
    /// </summary>
    /// <param name="communicationChannelSignal">The communication channel signal.</param>
    /// <returns>The signal value.</returns>
    public abstract bool TryGetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal);

    /// <summary>
    ///     Gets communication channel's signal asynchronous.
    /// </summary>
    /// <param name="communicationChannelSignal">The communication channel signal.</param>
    /// <param name="cancellationToken">The cancellation token to abort the organize request.</param>
    /// <returns>The signal value.</returns>
    public abstract Task<bool> TryGetCommunicationChannelSignalAsync(
        CommunicationChannelSignals communicationChannelSignal, CancellationToken cancellationToken);

    /// <summary>
    ///     Sets the communication channel's signal.
    /// </summary>
    /// <param name="communicationChannelSignal">The communication channel signal.</param>
    /// <param name="value">The signal value.</param>
    public abstract void SetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal,
        bool value);

    /// <summary>
    ///     Sets the communication channel's signal asynchronous.
    /// </summary>
    /// <param name="communicationChannelSignal">The communication channel signal.</param>
    /// <param name="value">The signal value.</param>
    /// <param name="cancellationToken">The cancellation token to abort the organize request.</param>
    public abstract Task SetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal,
        bool value, CancellationToken cancellationToken);

    /// <summary>
    ///     Starts listening on port.
    /// </summary>
    public abstract void StartListening();

    /// <summary>
    ///     Stops listening on port.
    /// </summary>
    public abstract void StopListening();

    /// <summary>
    ///     Event to raise to receive notification of serial channel state changed condition.
    /// </summary>
    public event EventHandler<ChannelStateEventArgs>? ChannelStateChangedEventHandler;

    /// <summary>
    ///     Event to raise notification to receive new data from serial port.
    /// </summary>
    public event EventHandler<ChannelDataReceivedEventArgs>? ChannelDataReceivedEventHandler;

    /// <summary>
    ///     Event to raise notification to receive time out condition for serial channel.
    /// </summary>
    public event EventHandler<EventArgs>? ChannelTimeOutEventHandler;

    /// <summary>
    ///     Event to raise notification to notify listeners that the serial channel has been disposed.
    /// </summary>
    public event EventHandler<EventArgs>? ObjectDisposed;

    /// <summary>
    ///     Gets the speed of the channel.
    /// </summary>
    /// <value>
    ///     The speed.
    /// </value>
    public virtual CommunicationSpeedType Speed { get; set; }

    /// <summary>
    ///     Gets the default speed of the device.
    /// </summary>
    /// <value>
    ///     The default speed.
    /// </value>
    public CommunicationSpeedType DefaultSpeed { get; set; }

    /// <summary>
    ///     Gets the maximum speed.
    /// </summary>
    /// <value>
    ///     The maximum speed.
    /// </value>
    public CommunicationSpeedType MaxSpeed { get; set; }

    /// <summary>
    ///     Gets or sets the connection string.
    /// </summary>
    /// <value>
    ///     The connection string.
    /// </value>
    public string? ConnectionString { get; set; }

    /// <summary>
    ///     Gets the type of the supported speed.
    /// </summary>
    /// <value>
    ///     The type of the supported speed.
    /// </value>
    public CommunicationSpeedType[]? SupportedSpeed { get; protected set; }

    /// <summary>
    ///     Gets if the communications channel is ready for use.
    /// </summary>
    /// <value>
    ///     if it is ready for use.
    /// </value>
    public bool IsReady { get; protected set; }

    /// <summary>
    ///     Gets the supported communication channel signals.
    /// </summary>
    /// <value>
    ///     The supported communication channel signals.
    /// </value>
    public CommunicationChannelSignals SupportedCommunicationChannelSignals { get; protected set; }

    /// <summary>
    ///     Gets the device control options.
    /// </summary>
    /// <value>
    ///     The device control options.
    /// </value>
    public DeviceControlOptions DeviceControlOptions { get; protected set; }

    /// <summary>
    ///     Get the information used to create an communication channel to identify specific needs.
    /// </summary>
    /// <returns>The specific connection string for this device.</returns>
    public string GetUniqueSignature() => string.Format(ConnectionString ?? string.Empty, Array.Empty<object>());

    /// <summary>
    ///     Prepare to work as shared communication channel.
    /// </summary>
    /// <param name="connectionString">The connection string.</param>
    /// <returns>True if ok, false otherwise.</returns>
    protected bool TryPrepareSharedUsage(string connectionString)
    {
        // A channel bound to one connection string refuses any other; an empty or whitespace
        // ConnectionString accepts any value.
        if (!string.IsNullOrWhiteSpace(ConnectionString) &&
            string.CompareOrdinal(ConnectionString, connectionString) != 0)
        {
            Logger.Error(
                $"{LoggerPrefix} The communication channel shall be used with different connection information that the previous operations [{ConnectionString}].");
            return false;
        }

        // Each successful preparation adds one scope, which TryReduceSharedUsage is expected to
        // undo.
        IncreaseOpenChannel();
        return true;
    }

    /// <summary>
    ///     Prepare to work as shared communication channel.
    /// </summary>
    /// <param name="connectionString">The connection string.</param>
    /// <returns>True if ok, false otherwise.</returns>
    protected bool TryReduceSharedUsage(string connectionString)
    {
        if (!string.IsNullOrWhiteSpace(ConnectionString) &&
            string.CompareOrdinal(ConnectionString, connectionString) != 0)
        {
            Logger.Error(
                $"{LoggerPrefix} The communication channel shall be used with different connection information that the previous operations.");
            return false;
        }

        // With no connection string set, the scope counted by TryPrepareSharedUsage is still
        // decremented.
        if (string.IsNullOrWhiteSpace(ConnectionString))
        {
            DecreaseOpenChannel();
            return true;
        }

        DecreaseOpenChannel();
        return true;
    }

    /// <summary>
    ///     Notifies the channel state changed listeners.
    /// </summary>
    /// <param name="communicationChannelState">The new state.</param>
    protected void NotifyChannelStateChangedListeners(CommunicationChannelState communicationChannelState)
    {
        Logger.Debug(
            $"{LoggerPrefix} Firing ChannelStateChanged event: State={communicationChannelState}");
        ChannelStateChangedEventHandler?.Invoke(this,
            new ChannelStateEventArgs(communicationChannelState));
    }

    /// <summary>
    ///     Notifies the channel state changed listeners asynchronous.
    /// </summary>
    /// <param name="communicationChannelState">The new state.</param>
    /// <param name="cancellationToken">The cancellation token to abort the organize request.</param>
    protected async Task NotifyChannelStateChangedListenersAsync(CommunicationChannelState communicationChannelState,
        CancellationToken cancellationToken)
    {
        Logger.Debug(
            $"{LoggerPrefix} Firing ChannelStateChanged event: State={communicationChannelState}");

        // Listeners run on a thread pool thread; a cancelled token before start skips the
        // notification and makes the await throw.
        await Task.Run(() =>
        {
            ChannelStateChangedEventHandler?.Invoke(this,
                new ChannelStateEventArgs(communicationChannelState));
        }, cancellationToken);
    }

    /// <summary>
    ///     Notifies the channel data received listener.
    /// </summary>
    /// <param name="dataToPublish">The data to publish.</param>
    protected void NotifyChannelDataReceivedListener(byte[] dataToPublish)
    {
        ChannelDataReceivedEventHandler?.Invoke(this, new ChannelDataReceivedEventArgs(dataToPublish));
    }

    /// <summary>
    ///     Notifies the channel time out listener.
    /// </summary>
    protected void NotifyChannelTimeOutListeners()
    {
        ChannelTimeOutEventHandler?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    ///     Remove all existing subscribers to the events.
    /// </summary>
    protected void RemoveSubscribers()
    {
        // The state changed and disposed events are kept, so listeners still learn of a close or
        // disposal after the data and timeout subscribers are dropped.
        if (ChannelDataReceivedEventHandler is not null)
        {
            Logger.Debug($"{LoggerPrefix} Removing all subscribers of ChannelDataReceivedEventHandler");
            ChannelDataReceivedEventHandler = null;
        }

        if (ChannelTimeOutEventHandler is not null)
        {
            Logger.Debug($"{LoggerPrefix} Removing all subscribers of ChannelTimeOutEventHandler");
            ChannelTimeOutEventHandler = null;
        }
    }

    /// <summary>
    ///     Internals the increase open channel.
    /// </summary>
    private void IncreaseOpenChannel()
    {
        lock (_communicationScopeLocker)
        {
            _openCommunicationScopes += 1;
        }
    }

    /// <summary>
    ///     Internals the decrease open channel.
    /// </summary>
    private void DecreaseOpenChannel()
    {
        lock (_communicationScopeLocker)
        {
            // The count never drops below zero, so an extra reduce is ignored rather than going
            // negative.
            if (_openCommunicationScopes > 0)
            {
                _openCommunicationScopes -= 1;
            }
        }
    }

    /// <summary>
    ///     Get the number of nested communication scopes using this channel.
    /// </summary>
    /// <returns>The nested level.</returns>
    protected int GetNestedCommunicationScopeLevel()
    {
        // Read without taking the lock, so the value can be stale while another thread is changing
        // it.
        return _openCommunicationScopes;
    }

    /// <summary>
    ///     Get the number of nested communication scopes using this channel.
    /// </summary>
    /// <returns>The nested level.</returns>
    protected string GetNestedActivityInformation()
    {
        return $"Nested level for {ConnectionString}={_openCommunicationScopes}";
    }

    /// <summary>
    ///     Releases unmanaged and - optionally - managed resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // Raised after Dispose(true) has closed the channel, so listeners such as the factory
        // queue see it only once shutdown is done.
        ObjectDisposed?.Invoke(this, EventArgs.Empty);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    ///     Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    ///     <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
    ///     unmanaged resources.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
        // dispose managed state (managed objects).
        if (!disposing)
        {
            return;
        }

        // Listening stops before the close so no read runs against a closed port.
        if (IsOpen)
        {
            StopListening();
            Close();
        }

        // Set even when the channel was not open.
        IsDisposed = true;
    }
}
