namespace QuareVel.Infrastructure.Annotations {
    using System;


    /// <summary>
    /// Bit flags: WithMembers is Itself | Members, 1 | 2 = 3, and Default equals Itself, 1.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default    = Itself,
        Itself     = 1,
        Members    = 2,
        WithMembers = Itself | Members
    }
}
