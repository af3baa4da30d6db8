namespace QuareVel.ContactTypeManagement.Model
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    ///     Provides constant references to the message ids used by the ContactType module.
    /// </summary>
    public static class ContactTypeManagementMessageIds
    {
        /// <summary>
        ///     Gets the category id for all ContactType module
        ///     errors and warnings.
        /// </summary>
        public static Guid CategoryId => new ("982B8BB7-6144-4B3F-950B-A340AFB5321D");

        /// <summary>
        ///     Gets the general database failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid GeneralDatabaseFailure => new ("4501C6FD-2D89-4D62-83D5-61C5876D08C7");

        /// <summary>
        ///     Gets the concurrency failure.
        /// </summary>
        /// <remarks>
        ///     This id is only set in UI layer to translate ORM Exception.
        ///     ORM exception hase no knowledge about Messages UI and mapping from this exception to error id
        /// </remarks>
        public static Guid ConcurrencyFailure => new ("62B66D83-4CFE-4B19-B082-DDA37F097633");

        /// <summary>
        ///     Data Store Failure while Loading a ContactType
        /// </summary>
        public static Guid ContactTypeLoadDataStoreFailure = new ("E3038BFF-8A21-44C8-9DAA-9B26B11709AF");

        /// <summary>
        ///     Data Store Failure while Loading all Contacttype
        /// </summary>
        public static Guid ContactTypeLoadByRelationTypeDataStoreFailure = new ("28253EA1-E7BC-4EF7-8F98-29B449278619");
    }
}
