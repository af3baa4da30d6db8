namespace QuareVel.Device.Communication.Model.TransportLayer.CommunicationLayer
{
    using System;

    /// <summary>
    /// Defines the <see cref="DeviceControlOptions" />.
    /// </summary>
    [Flags]
    public enum DeviceControlOptions
    {
        /// <summary>
        /// Defines the None.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Defines the CanDiscoverDevicePresenceByDsrOn.
        /// </summary>
        CanDiscoverDevicePresenceByDsrOn = 0x01,
        /// <summary>
        /// Defines the CanStartDeviceByRingIndicatorOn.
        /// </summary>
        CanStartDeviceByRingIndicatorOn = 0x02
    }
}
