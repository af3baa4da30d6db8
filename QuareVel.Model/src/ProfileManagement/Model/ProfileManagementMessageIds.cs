namespace QuareVel.ProfileManagement.Model
{
    using System;

    /// <summary>
    /// Holds the message IDs that are used by the profile management at runtime.
    /// </summary>
    public static class ProfileManagementMessageIds
    {
        /// <summary>
        /// Id of message category associated with profile management
        /// </summary>
        public static Guid CategoryId
        {
            // Every ID here is rebuilt from a constant string on each read, so the values compare
            // equal across calls and processes.
            get
            {
                return new Guid("2CA392F5-C465-42C0-9FA0-083C73EA15B1");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued when a user tries deleting a profile
        /// that is in use by a user.
        /// </summary>
        public static Guid DeleteProfileFailedProfileInUseByUser
        {
            get
            {
                // This is separate from the default-profile case below, so a caller can tell why a
                // delete was refused.
                return new Guid("196921DB-1FF9-4A9A-B59E-6B15BF65E7A8");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued when a user tries deleting a profile
        /// that is the default profile.
        /// </summary>
        public static Guid DeleteProfileFailedProfileIsDefaultProfile
        {
            get
            {
                return new Guid("9C835EF7-9C85-4A24-9688-15F3F83EDA2D");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store
        /// reports a database exception
        /// </summary>
        public static Guid GeneralDatabaseFailure
        {
            get
            {
                // The catch-all for data store exceptions; the concurrency case has its own ID
                // below.
                return new Guid("D6EEC156-E882-473F-B101-4EC182647177");
            }
        }

        /// <summary>
        /// Gets the message ID for concurrency failure.
        /// </summary>
        public static Guid ConcurrencyFailure
        {
            get
            {
                return new Guid("35079F78-1D6A-48CF-BCC2-24458E683A76");
            }
        }

        /// <summary>
        /// Provides the id for the event 'ProfileModified'.
        /// </summary>
        public static Guid ProfileModified
        {
            get
            {
                // The summary describes this as an event ID rather than a failure message, though
                // it sits alongside the failure messages here.
                return new Guid("EED11BAD-7471-41A5-BDDE-682B0A1BC2F9");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued when a user tries adding/updating profile hierarchy level
        /// while a profile hierarchy level with the same level already exists.
        /// </summary>
        public static Guid UserProfileHierarchyLevelSaveFailedLevelDuplicated
        {
            get
            {
                // Issued when a hierarchy level number is already taken by another level.
                return new Guid("C4A4D547-F9FC-4FA9-8F56-462DDEAE1DBA");
            }
        }
    }
}
