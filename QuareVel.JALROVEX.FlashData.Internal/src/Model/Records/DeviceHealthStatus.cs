using System;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    /// Defines the device health status information
    /// </summary>
    [Flags]
    internal enum DeviceHealthStatus : int
    {
        /// <summary>
        /// Flag values combine, so both errors can be reported together.
        /// </summary>
        Ok                      = 0x00,
        FlashRuntimeError       = 0x01,
        IncompleteConfiguration = 0x02
    }
}
