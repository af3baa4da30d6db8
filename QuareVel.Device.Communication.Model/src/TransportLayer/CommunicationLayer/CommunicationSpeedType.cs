namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer
{
    /// <summary>
    /// Defines the <see cref="CommunicationSpeedType" />.
    /// </summary>
    public enum CommunicationSpeedType
    {
        /// <summary>
        /// Unknown is zero, so an unset field of this type reads as Unknown. Every other member's
        /// value is its bit rate in bits per second, for example Bps9600 is 9600, so a cast to int
        /// gives the rate.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Defines the Bps2400.
        /// </summary>
        Bps2400 = 2400,
        /// <summary>
        /// Defines the Bps9600.
        /// </summary>
        Bps9600 = 9600,
        /// <summary>
        /// Defines the Bps33600.
        /// </summary>
        Bps33600 = 33600,
        /// <summary>
        /// Defines the Bps56400.
        /// </summary>
        Bps56400 = 56400,
        /// <summary>
        /// Defines the Bps115200.
        /// </summary>
        Bps115200 = 115200,
        /// <summary>
        /// Defines the Bps1000000.
        /// </summary>
        Bps1000000 = 1000000
    }
}
