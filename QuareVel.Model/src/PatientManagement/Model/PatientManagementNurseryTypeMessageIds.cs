namespace QuareVel.PatientManagement.Model
{
    using System;

    /// <summary>
    /// Holds GUIDs for all message categories and message that this 
    /// modules message catalogs consist of.
    /// </summary>
    public class PatientManagementNurseryTypeMessageIds
    {
        /// <summary>
        /// Identifies the message group all messages issued
        /// about nursery types belong to
        /// </summary>
        public static Guid CategoryId
        {
            // Each getter parses its constant string on every read, so the values stay the same
            // across calls.
            get
            {
                return new Guid("08325E74-F23E-43D3-87AA-F204AC8F6894");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store
        /// reports a database exception while attempting to
        /// delete a nursery type
        /// </summary>
        public static Guid GeneralDatabaseFailure
        {
            get
            {
                // According to the summary, this ID is used when deleting a nursery type hits a
                // database exception.
                return new Guid("C1D3BB1B-03AC-4156-8C0D-972735AF215E");
            }
        }

        /// <summary>
        /// Get the message id for concurrency failure.
        /// </summary>
        public static Guid ConcurrencyFailure
        {
            get
            {
                // Kept apart from the general failure so that concurrent-edit conflicts can be
                // reported on their own.
                return new Guid("48528462-5A33-4357-945E-C9310514950E");
            }
        }
    }
}
