/*
 * A channel double that parses each written block and can reply to it, letting the protocol
 * services run without hardware. `Write` counts the block, parses the bytes with `readBlock` and
 * passes a parsed block to `answer`. A non-null reply is scheduled to come back later through
 * `Send`. `Send` serializes a block with `writeBlock` and raises the data-received event at once
 * on the caller's thread. The channel always reports itself open and ready, and its open, close,
 * listening and signal members do nothing.
 */
using QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.Tests;

/// <summary>
/// Test double of a device on a channel: each block written to it is parsed, and the answer, if
/// any, comes back a moment later as received data, as a device's reply would.
/// </summary>
internal sealed class DeviceDouble(Func<byte[], BinaryBlockDataPackage?> readBlock, Func<BinaryBlockDataPackage, BinaryBlockDataPackage?> answer,
    Func<BinaryBlockDataPackage, byte[]> writeBlock) : ICommunicationChannelService
{
    /// <summary>
    /// Counts every call to `Write`, including those made through `WriteAsync` and those whose
    /// bytes fail to parse, so tests can count transmissions and retransmissions.
    /// </summary>
    public int BlocksWritten { get; private set; }

    public void Write(byte[] data)
    {
        BlocksWritten++;
        // Bytes that `readBlock` can't parse give null, and then `answer` is not called at all.
        var reply = readBlock(data) is { } block ? answer(block) : null;
        // The reply comes on a thread-pool continuation about 20 ms after `Write` has returned.
        // This lets the caller finish sending and wait before the answer arrives.
        if (reply != null)
            Task.Delay(20).ContinueWith(_ => Send(reply));
    }

    /// <summary>Data the device sends of its own accord, delivered at once.</summary>
    public void Send(BinaryBlockDataPackage block) => ChannelDataReceivedEventHandler?.Invoke(this, new ChannelDataReceivedEventArgs(writeBlock(block)));

    public string ConnectionString { get; set; } = string.Empty;
    public CommunicationSpeedType Speed { get; set; }
    public CommunicationSpeedType DefaultSpeed { get; set; }
    public CommunicationSpeedType MaxSpeed { get; set; }
    /// <summary>
    /// No speeds are listed as supported, and the speed properties are plain storage.
    /// </summary>
    public CommunicationSpeedType[] SupportedSpeed => [];
    public bool IsOpen => true;
    public bool IsReady => true;
    public DeviceControlOptions DeviceControlOptions => DeviceControlOptions.None;
    public CommunicationChannelSignals SupportedCommunicationChannelSignals => CommunicationChannelSignals.None;
    /// <summary>
    /// Of the events, only data received is ever raised; the state, time-out and disposed events
    /// never are.
    /// </summary>
    public event EventHandler<ChannelStateEventArgs>? ChannelStateChangedEventHandler;
    public event EventHandler<ChannelDataReceivedEventArgs>? ChannelDataReceivedEventHandler;
    public event EventHandler<EventArgs>? ChannelTimeOutEventHandler;
    public event EventHandler<EventArgs>? ObjectDisposed;
    public bool TryOpen() => true;
    public Task<bool> TryOpenAsync(CancellationToken cancellationToken) => Task.FromResult(true);
    public void Close() { }
    public Task CloseAsync(CancellationToken cancellationToken) => Task.CompletedTask;
    /// <summary>
    /// Runs the synchronous `Write` on the thread pool, so its counting and reply scheduling are
    /// the same as for `Write`.
    /// </summary>
    public Task WriteAsync(byte[] data, CancellationToken cancellationToken) => Task.Run(() => Write(data));
    public void StartListening() { }
    public void StopListening() { }
    public bool TryGetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal) => false;
    public Task<bool> TryGetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, CancellationToken cancellationToken) => Task.FromResult(false);
    public void SetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal, bool value) { }
    public Task SetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, bool value, CancellationToken cancellationToken) => Task.CompletedTask;
    public void Dispose() { }
}
