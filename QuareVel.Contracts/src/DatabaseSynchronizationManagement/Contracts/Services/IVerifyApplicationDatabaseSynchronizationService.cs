namespace QuareVel.DatabaseSynchronizationManagement.Contracts.Services
{
    /// <summary>
    /// Veriy if all application databases are synchronized.
    /// </summary>
    public interface IVerifyApplicationDatabaseSynchronizationService
    {
        /// <summary>
        /// Check whether all application databases are synchronized.
        /// </summary>
        bool VerifyApplicationDatabasesSynchronization();

        /// <summary>
        /// Check whether all application databases are synchronized.
        /// </summary>
        Task<bool> VerifyApplicationDatabasesSynchronizationAsync(CancellationToken cancellationToken);
    }
}
