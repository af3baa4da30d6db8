using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DatabaseSynchronizationManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.DatabaseSynchronizationManagement.Services
{
    /// <summary>
    /// Loads the synchronization information of a data store.
    /// </summary>
    public interface ILoadDatabaseSynchronizationDataAccessService
    {
        DatabaseSynchronization Load(Guid dataStoreId);
        Task<DatabaseSynchronization> LoadAsync(Guid dataStoreId, CancellationToken cancellationToken);

        /// <summary>Checks whether both ids denote the same data store.</summary>
        bool AreSameDataStore(Guid dataStoreId1, Guid dataStoreId2);
    }
}
