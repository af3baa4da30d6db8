namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer
{
    using System;

    /// <summary>
    /// Defines the <see cref="CommunicationChannelSignals" />.
    /// </summary>
    [Flags]
    public enum CommunicationChannelSignals
    {
        /// <summary>
        /// Defines the None.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Defines the DataSetReady.
        /// </summary>
        DataSetReady = 0x01,
        /// <summary>
        /// Defines the RingIndicator.
        /// </summary>
        RingIndicator = 0x02,
    }
}
