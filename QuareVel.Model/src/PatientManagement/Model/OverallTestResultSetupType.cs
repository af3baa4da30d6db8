/*
 * Flags for the test kinds and a protocol-and-side option, on the bits 1 to 32. No member is zero,
 * so default is unnamed.
 */
using System;

namespace QuareVel.PatientManagement.Model
{
    [Flags]
    public enum OverallTestResultSetupType
    {
        Abr = 1 << 0,
        Teoae = 1 << 1,
        Dpoae = 1 << 2,
        Assr = 1 << 3,
        Aeps =  1 << 4,
        ProtocolAndSide = 1 << 5
    }
}
