namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer
{
    using System;

    /// <summary>
    /// Defines the <see cref="ChannelDataReceivedEventArgs" />.
    /// </summary>
    public class ChannelDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the RawData.
        /// </summary>
        public Byte[] RawData { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelDataReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="rawData">Die<see cref="Byte[]"/>.</param>
        public ChannelDataReceivedEventArgs(Byte[] rawData)
        {
            // A null array is rejected here so handlers can read RawData without a null check; an
            // empty array is accepted and passed on as is.
            if (rawData == null)
                throw new ArgumentNullException(nameof(rawData));

            // The array is stored by reference, not copied, so changes made by the sender or by
            // any handler are seen by every other handler.
            this.RawData = rawData;
        }
    }
}
