namespace QuareVel.InstrumentManagement.Model
{
    using System;

    /// <summary>
    ///     Provides constant references to the message ids used by the instrument management and Loader.
    /// </summary>
    public static class InstrumentManagementMessageIds
    {
        /// <summary>
        ///     Gets the category id of instrument management errors and warnings.
        /// </summary>
        public static Guid CategoryId => new ("1A8A9B6A-2349-46C5-8FFD-77D7A4D15B92");

        /// <summary>
        ///     Gets the general database failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid GeneralDatabaseFailure => new ("C602E8D8-8588-41ED-8CD1-4C0F6D514EB5");

        /// <summary>
        ///     Gets the concurrency failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid ConcurrencyFailure => new ("2397E20E-DC67-42DF-B567-1F604E96CC5C");

        /// <summary>
        ///     Data Store Failure while Loading an Instrument
        /// </summary>
        public static Guid DataStoreLoadFailure = new ("1DEA9E9A-5F8E-47B7-938E-FDAACCF16E16");

        /// <summary>
        ///     Data Store Failure while Saving an Instrument
        /// </summary>
        public static Guid DataStoreSaveFailure = new ("12696CDA-4BB7-44D4-A9FD-C18B1CAAE45F");

        /// <summary>
        ///     Data Store Failure while Deleting an Instrument
        /// </summary>
        public static Guid DataStoreDeleteFailure = new ("CF76E0DC-3AEB-47EA-BFAB-3307B4BEDF90");

        /// <summary>
        ///     Data Store Failure while Saving an Instrument because the instrument
        ///     code is not unique.
        /// </summary>
        public static Guid InstrumentCodeNotUnique = new ("B9CFEE71-0D20-4886-8ADD-9CB49D9CA533");

        /// <summary>
        ///     DSF while deleting algo instruments because algo test
        ///     still reference the instrument
        /// </summary>
        public static Guid InstrumentReferencedInAudiologyTest = new ("E3F4F634-DD14-43BB-8A7A-44775126B955");

        /// <summary>
        ///     Data Store Failure while loading the common ALGO configuration
        /// </summary>
        public static Guid AlgoCommonConfigurationLoadFailure =
            new ("F33A06C4-EEA1-44E4-B167-F010371C66EB");

        /// <summary>
        ///     Data Store Failure while saving the common ALGO configuration
        /// </summary>
        public static Guid AlgoCommonConfigurationSaveFailure = new ("857E38E6-8F9C-4997-B768-85ED7B5BCCFF");
    }
}
