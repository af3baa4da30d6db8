/*
 * Flag values in the upper byte that can be combined, for example MandatoryGroup1 |
 * MandatoryGroup3 gives 0x0500.
 */
using System;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    [Flags]
    public enum DeviceMandatoryGroupConfiguration : UInt16
    {
        MandatoryGroup1 = 0x0100,
        MandatoryGroup2 = 0x0200,
        MandatoryGroup3 = 0x0400
    }
}
