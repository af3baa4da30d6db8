using System;

namespace QuareVel.JALROVEX.Model
{
    /// <summary>
    /// Options for which operations a device supports
    /// </summary>
    [Flags]
    public enum DeviceControlOption : int
    {
        /// <summary>
        /// With no bits set, none of the optional operations are supported. Test individual
        /// capabilities with HasFlag rather than by equality.
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// Device can emit a signal to the application to tell it that a device is physically connected
        /// </summary>
        CanDiscoverDevicePresence = 0x0001,

        /// <summary>
        /// Device can start audiometric measurements via a specific operation
        /// </summary>
        CanStartDevice = 0x0002,
    }
}
