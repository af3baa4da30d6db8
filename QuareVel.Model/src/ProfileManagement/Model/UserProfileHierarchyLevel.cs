using System;

namespace QuareVel.ProfileManagement.Model
{
    /// <summary>
    /// A level of the user profile hierarchy; a higher <see cref="Level"/> ranks above a lower one.
    /// </summary>
    public class UserProfileHierarchyLevel
    {
        public virtual Guid Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string Description { get; set; }

        public virtual int Level { get; set; }

        public virtual bool IsActive { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }
    }
}
