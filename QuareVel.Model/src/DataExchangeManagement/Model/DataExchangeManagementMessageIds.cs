namespace QuareVel.DataExchangeManagement.Model
{
    using System;

    /// <summary>
    ///     Provides constant references to the message ids used by the data exchange management.
    /// </summary>
    public static class DataExchangeManagementMessageIds
    {
        /// <summary>
        ///     Gets the category id for all DataExchange management
        ///     errors and warnings.
        /// </summary>
        public static Guid CategoryId => new ("7899DF01-E3AA-45E4-ACA6-D429AA7A752C");

        /// <summary>
        ///     Gets the general database failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid GeneralDatabaseFailure => new ("F9EA0D26-1919-4DF9-BFE9-121D42CDB607");

        /// <summary>
        ///     Gets the concurrency failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid ConcurrencyFailure => new ("FCEB249B-2D47-4BB3-B8C6-2E3C945435ED");
    }
}
