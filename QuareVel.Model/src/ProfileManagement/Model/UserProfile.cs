using System;
using System.Collections.ObjectModel;

namespace QuareVel.ProfileManagement.Model
{
    /// <summary>
    /// A user profile: a named set of access permissions, optionally placed on a hierarchy level.
    /// </summary>
    public class UserProfile
    {
        public virtual Guid Id { get; set; }

        public virtual string Name { get; set; }

        public virtual string Description { get; set; }

        public virtual Guid? UserProfileHierarchyLevelId { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }

        public virtual ObservableCollection<ProfileAccessPermissionAssociation> ProfileAccessPermissionAssociations { get; set; }
    }
}
