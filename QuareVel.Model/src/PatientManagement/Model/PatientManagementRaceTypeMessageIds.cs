using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// Race Type Message Identifier Class. To help handle creation/modification events of race types.
    /// </summary>
    public static class PatientManagementRaceTypeMessageIds
    {
        /// <summary>
        /// Identifies the message group all messages issued about race types belong to
        /// </summary>
        public static Guid CategoryId => new Guid("7890FEAB-8592-473F-B170-032D6375428D");

        /// <summary>
        /// The durable ID of a message that is issues by a data store when trying to save
        /// a conflicting race type.
        /// </summary>
        public static Guid RaceTypeSaveFailedRaceTypeCodeDuplicated
        {
            get
            {
                // Used when a save conflicts on an existing race type code; it is kept apart from
                // the general failure below.
                return new Guid("B10084D9-0F71-484A-9B2A-064EA7386DA4");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store
        /// reports a database exception.
        /// </summary>
        public static Guid GeneralDatabaseFailure
        {
            get
            {
                // The catch-all for data store exceptions on race types.
                return new Guid("570EE0D9-412B-4F38-85D6-B22FF8463520");
            }
        }

        /// <summary>
        /// Gets the message id for concurrency failure.
        /// </summary>
        public static Guid ConcurrencyFailure
        {
            get
            {
                // Lets a concurrent-edit conflict be reported separately from other database
                // failures.
                return new Guid("789BD324-94B8-4DE4-845D-30E03EDFF88F");
            }
        }

    }
}
