namespace QuareVel.DatabaseSynchronizationManagement.Contracts.Services
{
    /// <summary>
    /// Provides database synchronization information.
    /// </summary>
    public interface IProvideDatabaseSynchronizationInformationService
    {
        /// <summary>
        /// Get the latest synchronization identifier for the specified data 
        /// storage.
        /// </summary>
        Guid? Get(Guid dataStoreId);

        /// <summary>
        /// Get the latest synchronization identifier for the specified data 
        /// storage.
        /// </summary>
        Task<Guid?> GetAsync(Guid dataStoreId, CancellationToken cancellationToken);
    }
}
