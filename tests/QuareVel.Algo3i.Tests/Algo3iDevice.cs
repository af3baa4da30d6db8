using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;

namespace QuareVel.Algo3i.Tests;

/// <summary>
/// Stand-in for an Algo3i device on its serial port (the device is not rebuilt). Once the export
/// is started it sends the header "[01]", then the format byte, then its records one by one, each
/// a moment after the acknowledgement (0x06) of what it sent before, and a 0 byte at the end. The port
/// keeps what the device sent until a handler listens and hands it on one piece after another.
/// </summary>
internal sealed class Algo3iDevice : IProvideCommunicationChannelFactoryService, ICommunicationChannelService
{
    private readonly Queue<byte[]> _export = new();
    private readonly Queue<byte[]> _line = new();
    private EventHandler<ChannelDataReceivedEventArgs>? _dataReceived;
    private bool _delivering;

    /// <summary>The user starts the export on the device.</summary>
    public void StartExport(params byte[][] records)
    {
        lock (_line)
        {
            _export.Enqueue(new[] { (byte)'[', (byte)'0', (byte)'1', (byte)']' });
            _export.Enqueue(new[] { (byte)'E' });
            foreach (var record in records) _export.Enqueue(record);
            _export.Enqueue(new byte[] { 0 });
        }

        Send();
        Deliver();
    }

    /// <summary>What the program answered, one entry per write.</summary>
    public List<byte> Answers { get; } = new();

    public event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler
    {
        add { lock (_line) _dataReceived += value; Deliver(); }
        remove { lock (_line) _dataReceived -= value; }
    }

    public Task WriteAsync(byte[] data, CancellationToken cancellationToken)
    {
        Answers.AddRange(data);
        // Only an acknowledgement lets the device send its next part, which it starts a moment
        // after the acknowledgement has arrived.
        if (data.SequenceEqual(Algo3IConstants.AckSignal))
        {
            Task.Delay(20).ContinueWith(_ =>
            {
                Send();
                Deliver();
            });
        }

        return Task.CompletedTask;
    }

    private void Send()
    {
        lock (_line)
        {
            if (_export.Count > 0) _line.Enqueue(_export.Dequeue());
        }
    }

    private void Deliver()
    {
        EventHandler<ChannelDataReceivedEventArgs>? handler;
        byte[] data;
        lock (_line)
        {
            if (_delivering || _dataReceived == null || _line.Count == 0) return;
            _delivering = true;
            handler = _dataReceived;
            data = _line.Dequeue();
        }

        // Hands the piece on from a reader thread, as the port does, and then the next one.
        Task.Run(() =>
        {
            handler(this, new ChannelDataReceivedEventArgs(data));
            lock (_line) _delivering = false;
            Deliver();
        });
    }

    public ICommunicationChannelService Create(string connectionString) => this;

    public Task<ICommunicationChannelService> GetWhenAvailable(string connectionString, CancellationToken cancellationToken) => Task.FromResult<ICommunicationChannelService>(this);

    public void Dispose()
    {
    }

    public string ConnectionString { get; set; } = "COM7";
    public CommunicationSpeedType Speed { get; set; }
    public CommunicationSpeedType DefaultSpeed { get; set; }
    public CommunicationSpeedType MaxSpeed { get; set; }
    public CommunicationSpeedType[] SupportedSpeed => Array.Empty<CommunicationSpeedType>();
    public bool IsOpen => true;
    public bool IsReady => true;
    public DeviceControlOptions DeviceControlOptions => default!;
    public CommunicationChannelSignals SupportedCommunicationChannelSignals => default;
    public event EventHandler<ChannelStateEventArgs>? ChannelStateChangedEventHandler;
    public event EventHandler<EventArgs>? ChannelTimeOutEventHandler;
    public event EventHandler<EventArgs>? ObjectDisposed;
    public bool TryOpen() => true;
    public Task<bool> TryOpenAsync(CancellationToken cancellationToken) => Task.FromResult(true);
    public void Close() { }
    public Task CloseAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    public void Write(byte[] data) => WriteAsync(data, CancellationToken.None);
    public void StartListening() { }
    public void StopListening() { }
    public bool TryGetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal) => false;
    public Task<bool> TryGetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, CancellationToken cancellationToken) => Task.FromResult(false);
    public void SetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal, bool value) { }
    public Task SetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, bool value, CancellationToken cancellationToken) => Task.CompletedTask;
}
