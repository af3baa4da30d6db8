namespace QuareVel.ProfileManagement.Model
{
    using System;

    /// <summary>
    /// Represents an access permission defined for a profile.
    /// </summary>
    public class ProfileAccessPermissionAssociation
    {
        /// <summary>
        /// Gets or sets the ID of the profile.
        /// </summary>
        public virtual Guid ProfileId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ID of the access permission.
        /// </summary>
        public virtual Guid AccessPermissionId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the access permission is granted or revoked.
        /// </summary>
        public virtual Boolean AccessPermissionFlag
        {
            // True grants and false revokes. Because bool defaults to false, a newly created
            // association revokes until this is set.
            get;
            set;
        }
    }
}
