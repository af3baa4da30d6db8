using System;

namespace QuareVel.UserManagement.Model
{
    /// <summary>
    /// A user account, referenced by the protocols and site associations.
    /// </summary>
    public class User
    {
        public virtual Guid Id { get; set; }

        public virtual string LoginName { get; set; }

        public virtual string LoginId { get; set; }

        public virtual string Forename { get; set; }

        public virtual string Surname { get; set; }

        /// <summary>Forename and surname, as far as given; not stored.</summary>
        public virtual string FullName => string.Join(" ", new[] { Forename, Surname }.Where(n => !string.IsNullOrWhiteSpace(n)));

        public virtual string Password { get; set; }

        public virtual Guid? PasswordSalt { get; set; }

        public virtual bool? IsPasswordChangeRequired { get; set; }

        public virtual Guid? ProfileId { get; set; }

        public virtual Guid? SiteId { get; set; }

        public virtual Guid? FacilityId { get; set; }

        public virtual string Language { get; set; }

        public virtual string Email { get; set; }

        public virtual string Phone { get; set; }

        public virtual string Mobile { get; set; }

        public virtual string Fax { get; set; }

        public virtual string SettingsBlob { get; set; }

        /// <summary>The device flags of the account; not stored.</summary>
        public virtual short? Flags { get; set; }

        public virtual int? OrderNumber { get; set; }

        /// <summary>Whether the user is logged in on an instrument at the moment.</summary>
        public virtual bool? DevicePresence { get; set; }

        public virtual bool IsActive { get; set; }

        public virtual int? FailedLogins { get; set; }

        public virtual DateTime? LockTimestamp { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }

        /// <summary>The bits of <see cref="Flags"/>.</summary>
        [Flags]
        public enum UserFlags : short
        {
            None = 0,
            IncludedInWorkList = 1
        }
    }
}
