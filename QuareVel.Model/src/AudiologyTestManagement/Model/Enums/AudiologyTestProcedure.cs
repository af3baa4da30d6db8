/*
 * Short-backed flags naming which ears a test covers and in what order. The bits start at 1 << 1,
 * so bit 0 (value 1) is unused and the members run 2, 4, 8, 16 and 32, with Empty as 0.
 */
using System;

namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    [Flags]
    public enum AudiologyTestProcedure : short
    {
        Empty                 = 0,
        LeftOnly              = 1 << 1,
        RightOnly             = 1 << 2,
        LeftRightSequential   = 1 << 3,
        RightLeftSequential   = 1 << 4,
        Simultaneous          = 1 << 5
    }
}
