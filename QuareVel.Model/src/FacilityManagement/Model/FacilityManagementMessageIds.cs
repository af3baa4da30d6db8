namespace QuareVel.FacilityManagement.Model
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    ///     Provides constant references to the message ids used by the Facility module.
    /// </summary>
    public static class FacilityManagementMessageIds
    {
        /// <summary>
        ///     Gets the category id for all Facility module
        ///     errors and warnings.
        /// </summary>
        public static Guid CategoryId => new ("9AE6A5A1-FD4E-40D0-BD00-2C080D81C817");

        /// <summary>
        /// Gets the facility save failure facility code duplicated.
        /// </summary>
        public static Guid FacilitySaveFailedFacilityCodeDuplicated => new ("43C78C38-F541-4B84-86B1-2A3549AF9876");

        /// <summary>
        /// Gets the delete facility failure.
        /// This ID has to be set in the UI layer could not delete it in the service layer, since this Messages are not defined.
        /// </summary>
        public static Guid DeleteFacilityFailedFacilityInUseByUser => new ("429FD939-5712-4495-BFF5-851819BA5829");

        /// <summary>
        ///     Gets the SaveFacilityManagementConfigurationFailure failure.
        /// </summary>
        public static Guid SaveFacilityManagementConfigurationFailure => new ("B52C9C82-46E2-4DE9-8992-19939B774F0E");

        /// <summary>
        ///     Gets the general database failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid GeneralDatabaseFailure => new ("60E54F3E-979B-4998-A819-5BD1F0FA7A98");

        /// <summary>
        ///     Gets the concurrency failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid ConcurrencyFailure => new ("2E37CA64-C7C6-453B-8A14-C88CA5F08CA4");

        /// <summary>
        ///     Gets the GeneralFailure failure.
        /// </summary>
        public static Guid GeneralFailure => new ("80CBADB6-7A47-4340-8419-2064C80FBF85");
    }
}
