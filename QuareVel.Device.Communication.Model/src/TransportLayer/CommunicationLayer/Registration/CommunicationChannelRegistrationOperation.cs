namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer.Registration
{
    /// <summary>
    /// Defines the <see cref="CommunicationChannelRegistrationOperation" />.
    /// </summary>
    public enum CommunicationChannelRegistrationOperation
    {
        /// <summary>
        /// Defines the Added.
        /// </summary>
        Added = 0x00,

        /// <summary>
        /// Defines the Removed.
        /// </summary>
        Removed = 0x01
    }
}
