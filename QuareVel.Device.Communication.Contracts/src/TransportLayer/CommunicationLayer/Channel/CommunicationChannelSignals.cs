/*
 * Flag set of channel line signals, one bit each, so 0x01 | 0x04 = 5 means data set ready plus
 * data terminal ready.
 */
using System;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{
    [Flags]
    public enum CommunicationChannelSignals
    {

        None = 0,
        DataSetReady = 0x01,
        RingIndicator = 0x02,
        DataTerminalReady = 0x04

    }
}
