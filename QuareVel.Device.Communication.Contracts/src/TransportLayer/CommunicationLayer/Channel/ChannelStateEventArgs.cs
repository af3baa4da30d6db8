/*
 * Carries the channel state that a channel state change event reports.
 */
using System;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    public class ChannelStateEventArgs : EventArgs
    {
        public CommunicationChannelState State
        {
            get;
            // With a protected setter, derived argument types can change the state, while other
            // code can only read it.
            protected set;
        }

        public ChannelStateEventArgs(CommunicationChannelState channelState)
        {
            this.State = channelState;
        }
    }
}
