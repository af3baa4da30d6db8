/*
 * Byte-sized ASSR mode bits; ASSR_MODE_MASK_BAND (6) extracts the band bits, e.g. 0x13 & 6 gives
 * 2, which is ASSR_MODE_FLAG_OCTAVE.
 */
using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr
{
    [Flags]
    public enum AssrMode : byte
    {
        ASSR_MODE_FLAG_THRESHOLD = 1 << 0,
        ASSR_MODE_FLAG_OCTAVE = 1 << 1,
        ASSR_MODE_FLAG_3BAND = 1 << 2,
        ASSR_MODE_MASK_BAND = ASSR_MODE_FLAG_OCTAVE | ASSR_MODE_FLAG_3BAND,
        ASSR_MODE_FLAG_MASKING = 1 << 3,
        ASSR_MODE_FLAG_QUICK = 1 << 4,
        ASSR_MODE_FLAG_FRQ_TIME = 1 << 5,
        ASSR_MODE_FLAG_EXC_LEVELS = 1 << 6,
    }
}
