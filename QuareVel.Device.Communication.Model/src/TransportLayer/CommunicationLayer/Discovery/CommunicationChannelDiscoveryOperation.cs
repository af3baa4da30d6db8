namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer.Discovery
{
    /// <summary>
    /// Defines the <see cref="CommunicationChannelDiscoveryOperation" />.
    /// </summary>
    public enum CommunicationChannelDiscoveryOperation
    {
        /// <summary>
        /// Defines the Emtpy.
        /// </summary>
        Emtpy = 0x00,

        /// <summary>
        /// Defines the Added.
        /// </summary>
        Added = 0x01,

        /// <summary>
        /// Defines the Removed.
        /// </summary>
        Removed = 0x02
    }
}
