using System;

namespace QuareVel.UserManagement.Model
{
    /// <summary>
    /// A user account, referenced by the protocols and site associations.
    /// </summary>
    public class User
    {
        public virtual Guid Id { get; set; }
    }
}
