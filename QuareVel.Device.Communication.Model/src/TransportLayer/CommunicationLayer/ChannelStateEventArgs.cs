namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer
{
    using System;

    /// <summary>
    /// Defines the <see cref="ChannelStateEventArgs" />.
    /// </summary>
    public class ChannelStateEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the State.
        /// </summary>
        public CommunicationChannelState State { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelStateEventArgs"/> class.
        /// </summary>
        /// <param name="channelState">The channelState<see cref="CommunicationChannelState"/>.</param>
        public ChannelStateEventArgs(CommunicationChannelState channelState)
        {
            // The value is not checked, so a value outside the enum, such as a cast integer, is
            // stored unchanged; the protected setter lets derived classes change State later.
            this.State = channelState;
        }
    }
}
