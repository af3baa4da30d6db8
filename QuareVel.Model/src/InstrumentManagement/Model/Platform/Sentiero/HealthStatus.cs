/*
 * Combinable bit flags: Ok is zero, and the two status bits OR together into 0x0003.
 */
using System;

namespace QuareVel.InstrumentManagement.Model.Platform.Sentiero
{
    [FlagsAttribute]
    public enum HealthStatus
    {
        Ok = 0x0000,

        FlashRuntimeError = 0x0001,
        IncompleteConfiguration = 0x0002,
    }
}
