/*
 * Same members and values as DeviceHealthStatus, but a distinct type, so converting between them
 * needs a cast.
 */
using System;

namespace QuareVel.JALROVEX.Model.DeviceManagement
{
    [Flags]
    public enum HealthStatus
    {
        Ok = 0x0000,
        FlashRuntimeError = 0x0001,
        IncompleteConfiguration = 0x0002
    }
}
