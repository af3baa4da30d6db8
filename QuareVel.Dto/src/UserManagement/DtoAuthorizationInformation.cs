namespace QuareVel.Dto.UserManagement
{
    /// <summary>
    /// Required information for login and roles for the login user.
    /// </summary>
    public class DtoAuthorizationInformation
    {
        #region Properties
        /// <summary>
        /// The unique user id.
        /// </summary>
        public Guid UserId { get; set; }

        /// <summary>
        /// The user account's login name.
        /// </summary>
        public string LoginName { get; set; }

        /// <summary>
        /// Encrypted password.
        /// </summary>
        public string EncryptedPassword { get; set; }

        /// <summary>
        /// Salt.
        /// </summary>
        public Guid? PasswordSalt { get; set; }

        /// <summary>
        /// Number of login attempts.
        /// </summary>
        public int? LoginAttempts { get; set; }

        /// <summary>
        /// Timestamp of user lock.
        /// </summary>
        public DateTime? UserLockTimeStamp { get; set; }

        /// <summary>
        /// Language used on login.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Id of user profile.
        /// </summary>
        public Guid? ProfileId { get; set; }

        /// <summary>
        /// Name of the user profile.
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Hierarchy level of profile.
        /// </summary>
        public int? UserProfileHierarchyLevel { get; set; }

        /// <summary>
        /// First name of the contact associated with the account.
        /// </summary>
        public string UserForename { get; set; }

        /// <summary>
        /// Last name of the contact associated with the account.
        /// </summary>
        public string UserSurname { get; set; }
        #endregion
    }
}
