/*
 * Combinable bit flags: None is zero, and the two options OR together into 0x0003.
 */
using System;

namespace QuareVel.InstrumentManagement.Model.Platform.Sentiero
{
    [FlagsAttribute]
    public enum DeviceControlOption
    {
        None = 0x0000,
        CanDiscoverDevicePresence = 0x0001,
        CanStartDevice = 0x0002
    }
}
