/*
 * Declares how a synchronization of a given data store is recorded, blocking or asynchronously
 * with cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.DatabaseSynchronizationManagement.Model;

namespace QuareVel.DataAccessLayer.Contracts.DatabaseSynchronizationManagement.Services
{
    /// <summary>
    /// Records a synchronization of the data store <c>dataStoreId</c>.
    /// </summary>
    public interface IAddDatabaseSynchronizationDataAccessService
    {
        /// <summary>
        /// The data store ID comes as its own argument, apart from the synchronization model.
        /// </summary>
        void Add(DatabaseSynchronization databaseSynchronization, Guid dataStoreId);
        Task AddAsync(DatabaseSynchronization databaseSynchronization, Guid dataStoreId, CancellationToken cancellationToken);
    }
}
