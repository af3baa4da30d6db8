namespace QuareVel.ResourceManagement.Model
{
    using System;

    /// <summary>
    /// Each property below parses a constant string on every read, so callers always get the same
    /// value. Editing a string changes the ID that every consumer matches on.
    /// </summary>
    public static class ResourceSetManagementMessageIds
    {
        /// <summary>
        /// Identifies the message group all messages issued by the resource management module belong to
        /// </summary>
        public static Guid CategoryId => new Guid("F1840044-8568-43CE-873C-F69EA8FBB7D8");

        /// <summary>
        /// The durable ID of a message that is issues by a data store when trying to save
        /// a conflicting resource set.
        /// </summary>
        public static Guid ResourceSetSaveFailedResourceSetDuplicated
        {
            get
            {
                // This ID covers only the duplicate-save case; other database errors use
                // GeneralDatabaseFailure.
                return new Guid("BD8F794A-290C-44D3-9403-CB47C204E875");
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
                return new Guid("F2061320-9693-4A14-816F-A4A574BF8C9B");
            }
        }
    }
}
