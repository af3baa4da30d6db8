/*
 * Tymp state bits with Empty at 0, so EcvValid|PeakValid, for example, is 3.
 */
using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp
{
    [Flags]
    public enum TympStateType : int
    {
        Empty = 0x0,
        EcvValid = 0x1,
        PeakValid = 0x2,
        PressureReversal = 0x4,
        Aborted = 0x8,
        TwValid = 0x10,
    }
}
