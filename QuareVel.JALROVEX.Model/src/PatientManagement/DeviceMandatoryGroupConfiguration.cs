/*
 * A ushort bit set whose three groups start at 0x0100, so groups combine; groups 1 and 3 together
 * give 0x0500.
 */
using System;

namespace QuareVel.JALROVEX.Model.PatientManagement
{
    [Flags]
    public enum DeviceMandatoryGroupConfiguration : ushort
    {
        MandatoryGroup1                                = 0x0100,
        MandatoryGroup2                                = 0x0200,
        MandatoryGroup3                                = 0x0400,
    }
}
