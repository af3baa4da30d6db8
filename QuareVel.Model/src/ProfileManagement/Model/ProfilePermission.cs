using System;

namespace QuareVel.ProfileManagement.Model
{
    /// <summary>
    /// A permission within a profile permission category.
    /// </summary>
    public class ProfilePermission
    {
        public virtual Guid Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string Description { get; set; }
    }
}
