namespace QuareVel.DataAccessLayer.Contracts.DatabaseUpdate
{
    /// <summary>
    /// Runs the database update script on a data store.
    /// </summary>
    public interface IProvideRunDatabaseUpdateDataAccessService
    {
        bool RunDatabaseUpdate(Guid dataStoreId);
        Task<bool> RunDatabaseUpdateAsync(Guid dataStoreId, CancellationToken cancellationToken);
    }
}
