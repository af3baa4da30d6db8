/*
 * Plain enumeration values running from 1 to 5, not flags. A stored value of zero matches no named
 * member.
 */
using System;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    public enum DeviceMrnFormatConfiguration : UInt16
    {
        PatientIdMrc = 0x00_01,
        PatientIdDenmark = 0x00_02,
        PatientIdGermany = 0x00_03,
        PatientIdTurkey = 0x00_04,
        PatientIdQuareVel = 0x00_05
    }
}
