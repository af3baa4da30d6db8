/*
 * Flags, so a device may support both kinds as 3; no member is zero.
 */
using System;

namespace QuareVel.InstrumentManagement.Model
{
    [Flags]
    public enum DeviceSupportedPatientType
    {
        ManagedLocally = 1 << 0,
        ManagedByTrackingSystem = 1 << 1
    }
}
