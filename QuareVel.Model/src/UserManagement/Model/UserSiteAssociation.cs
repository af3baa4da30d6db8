using System;

namespace QuareVel.UserManagement.Model
{
    /// <summary>
    /// Links a user to a site.
    /// </summary>
    public class UserSiteAssociation
    {
        public virtual Guid Id { get; set; }
    }
}
