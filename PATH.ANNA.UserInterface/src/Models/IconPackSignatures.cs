using System;

namespace QuareVel.ANNA.UserInterface.Models
{
    /// <summary>
    /// Contains icon pack signatures for QuareVel.ANNA.UserInterface icon packs
    /// </summary>
    public static class IconPackSignatures
    {
        /// <summary>
        /// The identifier of the Zalrorio icon pack
        /// </summary>
        public static readonly Guid ZalrorioIconPack = new Guid("87A1D4EB-4BD3-412E-834A-86038740A862");
                
        /// <summary>
        /// The identifier if the QuareVel icon pack
        /// </summary>
        public static readonly Guid QuareVelIconPack = new Guid("590548C9-82ED-4B40-B9DD-0E314C19BAC0");
    }
}
