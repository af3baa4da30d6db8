/*
 * Bit flags for ABR test options; combine them with | and test them with &, e.g. Masking|Jitter is
 * 5.
 */
using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr
{
    [Flags]
    public enum AbrOptions
    {
        Masking = 1,
        AutoProceed = 2,
        Jitter = 4,
        AutoStop = 8,
        RateMode = 0x40,
        HiPassFilter30HzOn = 0x200,
    }
}
