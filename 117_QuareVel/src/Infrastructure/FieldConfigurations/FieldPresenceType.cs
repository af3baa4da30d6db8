using System;

namespace QuareVel.Infrastructure.FieldConfigurations
{
    /// <summary>
    /// Bits combine freely; Inactive is 0, so HasFlag(Inactive) is always true.
    /// </summary>
    [Flags]
    public enum FieldPresenceType
    {
        Inactive        = 0,
        Active          = 1 << 0,
        MandatoryGroup1 = 1 << 1,
        MandatoryGroup2 = 1 << 2,
        MandatoryGroup3 = 1 << 3
    }
}
