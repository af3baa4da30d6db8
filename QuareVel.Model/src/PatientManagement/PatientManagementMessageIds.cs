namespace QuareVel.PatientManagement
{
    using System;

    /// <summary>
    /// Holds GUIDs for all message categories and message that this 
    /// modules message catalogs consist of.
    /// </summary>
    public static class PatientManagementMessageIds
    {
        /// <summary>
        /// Identifies the message group all messages issued
        /// by the patient management module belong to
        /// </summary>
        public static Guid CategoryId
        {
            // This category covers every message ID below. Each getter parses the same constant
            // string on every read, so the values are stable across calls.
            get
            {
                return new Guid("971E585A-2485-41F0-B0BE-7A4B0EFD8946");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store reports that
        /// there were problems while loading the requested object from persistency.
        /// </summary>
        public static Guid DataStoreLoadFailure
        {
            get
            {
                // Load failures have their own ID, separate from the save failure below, so the
                // report can show which direction failed.
                return new Guid("98397D54-B113-489C-819C-9A28DFC387C7");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store reports that
        /// there were problems while saving the object to persistency.
        /// </summary>
        public static Guid DataStoreSaveFailure
        {
            get
            {
                return new Guid("028992B7-2132-4405-A009-D67C3DCA056D");
            }
        }

        /// <summary>
        /// Get the message id for concurrency failure.
        /// </summary>
        public static Guid ConcurrencyFailure
        {
            get
            {
                // This is kept apart from DataStoreSaveFailure, so a concurrent-edit conflict can
                // be told apart from other save errors.
                return new Guid("07B5F2FE-6F53-4079-A75D-DAD856A2E18B");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store reports a database
        /// exception while reevaluating patient screening information.
        /// </summary>
        public static Guid FailureWhileEvaluatingPatientScreeningInformation
        {
            get
            {
                // Evaluating and rebuilding screening information each get their own ID, which
                // keeps the two operations distinguishable in reports.
                return new Guid("6EED7B60-247B-42E3-A94B-52ECA64F5FF3");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store reports a database
        /// exception while tracking exported patient ids.
        /// </summary>
        public static Guid FailureWhileTrackingExportedPatientIds
        {
            get
            {
                return new Guid("325B78F2-3DB5-4C81-923F-4F10C0E385C8");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store reports a database
        /// exception while rebuilding the patient screening informayion.
        /// </summary>
        public static Guid FailureWhileRebuildingPatientScreeningInformation
        {
            get
            {
                return new Guid("1EA05B52-42C0-4E6A-979B-1313C923671E");
            }
        }

        /// <summary>
        /// The durable ID of a message that is issued in case the data store reports a database
        /// exception while attempting to save a system configuration.
        /// </summary>
        public static Guid DataStoreFailureSaveSystemConfiguration
        {
            get
            {
                // Used for system configuration saves and kept apart from the patient save failure
                // above.
                return new Guid("5136F7D9-62C7-4886-8132-D1C2A76D7DD6");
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
                // The general catch-all for data store exceptions in this module.
                return new Guid("BD748C9B-004B-498A-90F1-F1D56135D922");
            }
        }
    }
}
