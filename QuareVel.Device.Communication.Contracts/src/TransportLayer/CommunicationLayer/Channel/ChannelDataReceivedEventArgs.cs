/*
 * Wraps the raw bytes received on a communication channel so a data-received event can deliver
 * them.
 */
using System;

namespace QuareVel.Device.Communication.Contracts.TransportLayer.CommunicationLayer.Channel
{

    public class ChannelDataReceivedEventArgs : EventArgs
    {
        public byte[] RawData
        {
            get;
        }

        public ChannelDataReceivedEventArgs(byte[] rawData)
        {
            // A null payload is rejected here, so handlers can read RawData without checking for
            // null.
            if (rawData == null)
            {
                throw new ArgumentNullException(nameof(rawData));
            }

            this.RawData = rawData;
        }
    }
}
