namespace QuareVel.ProfileManagement.Model
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a profile permission category.
    /// </summary>
    public class ProfilePermissionCategory
    {
        /// <summary>
        /// Gets or sets the ID of the profile permission category.
        /// </summary>
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the permissions that belong to the category.
        /// </summary>
        public IEnumerable<ProfilePermission> Permissions
        {
            // There is no initializer, so Permissions is null until assigned. Callers enumerating
            // it must handle null as well as an empty sequence.
            get;
            set;
        }
    }
}
