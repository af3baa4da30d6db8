/*
 * Health bits with Ok at 0; both errors together read as 3.
 */
using System;

namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    [Flags]
    public enum DeviceHealthStatus
    {
        Ok = 0x0000,
        FlashRuntimeError = 0x0001,
        IncompleteConfiguration = 0x0002
    }
}
