/*
 * Declares a disposable byte channel addressed by a connection string, whose speed, open state and
 * line signals are managed through paired operations. Opening, closing, writing and signal access
 * each come as a synchronous call and as a Task form that takes a CancellationToken. Received
 * bytes, state changes, timeouts and disposal come back through events, while StartListening and
 * StopListening switch listening separately from opening. Speed can be read or set, next to a
 * default, a maximum and a read-only list of supported rates.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    public interface ICommunicationChannelService : IDisposable
    {
        string ConnectionString { get; set; }

        CommunicationSpeedType Speed { get; set; }

        CommunicationSpeedType DefaultSpeed { get; set; }

        CommunicationSpeedType MaxSpeed { get; set; }
        /// <summary>
        /// Unlike the other speed members, this list is read-only.
        /// </summary>
        CommunicationSpeedType[] SupportedSpeed { get; }

        bool IsOpen { get; }

        bool IsReady { get; }

        DeviceControlOptions DeviceControlOptions { get; }

        /// <summary>
        /// These flags tell callers which signals can be queried or set.
        /// </summary>
        CommunicationChannelSignals SupportedCommunicationChannelSignals { get; }

        event EventHandler<ChannelStateEventArgs> ChannelStateChangedEventHandler;

        event EventHandler<ChannelDataReceivedEventArgs> ChannelDataReceivedEventHandler;

        event EventHandler<EventArgs> ChannelTimeOutEventHandler;

        event EventHandler<EventArgs> ObjectDisposed;

        /// <summary>
        /// Returns whether the channel opened; TryOpenAsync is the cancellable form.
        /// </summary>
        bool TryOpen();

        Task<bool> TryOpenAsync(CancellationToken cancellationToken);

        void Close();

        Task CloseAsync(CancellationToken cancellationToken);

        void Write(byte[] data);

        Task WriteAsync(byte[] data,
            CancellationToken cancellationToken);

        void StartListening();

        void StopListening();

        /// <summary>
        /// Takes one CommunicationChannelSignals value and returns a boolean for it.
        /// </summary>
        bool TryGetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal);

        Task<bool> TryGetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal,
            CancellationToken cancellationToken);

        /// <summary>
        /// Sets the given signal to the supplied value; SetCommunicationChannelSignalAsync is the
        /// cancellable form.
        /// </summary>
        void SetCommunicationChannelSignal(CommunicationChannelSignals communicationChannelSignal, bool value);

        Task SetCommunicationChannelSignalAsync(CommunicationChannelSignals communicationChannelSignal, bool value,
            CancellationToken cancellationToken);


    }
}
