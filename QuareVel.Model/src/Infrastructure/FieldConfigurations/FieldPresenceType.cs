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
        MandatoryGroup3 = 1 << 3,

        /// <summary>
        /// Names the seeded field sets use: a hidden field is inactive, an optional one active,
        /// a mandatory or required one active in mandatory group 1.
        /// </summary>
        None            = Inactive,
        Hidden          = Inactive,
        Unavailable     = Inactive,
        Optional        = Active,
        Mandatory       = Active | MandatoryGroup1,
        Required        = Active | MandatoryGroup1,
        Recommended     = Active | 1 << 4,
        NotRecommended  = Active | 1 << 5,
        ReadOnly        = Active | 1 << 6,
        ForAPurpose     = Active | 1 << 7
    }
}
