namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer
{
    /// <summary>
    /// Defines the <see cref="CommunicationChannelState" />.
    /// </summary>
    public enum CommunicationChannelState
    {
        /// <summary>
        /// Defines the Unknown.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Defines the Closed.
        /// </summary>
        Closed = 0,
        /// <summary>
        /// Defines the Open.
        /// </summary>
        Open = 1,
    }
}
