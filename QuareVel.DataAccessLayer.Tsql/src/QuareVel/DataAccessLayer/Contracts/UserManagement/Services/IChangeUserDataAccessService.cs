using QuareVel.DataStore.Contracts.Model;
using QuareVel.UserManagement.Model;
using System.Threading.Tasks;
using System.Threading;
using System;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a <see cref="User"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="User"/>.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be changed.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        /// <exception cref="DataStoreConcurrencyException">Thrown, when a concurrency problem was detected.</exception>
        /// <exception cref="DataStoreException">Thrown, when an unforseen <see cref="DataStoreException"/> occurred.</exception>
        // ######################################################################
        void ChangeUser(User user);

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="User"/> asynchronously.
        /// </summary>
        /// <param name="user">The <see cref="User"/> that shall be changed.</param>
        /// <param name="cancellationToken">The cancellation token for async operation.</param>
        /// <returns>The task that represents async operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        /// <exception cref="DataStoreConcurrencyException">Thrown, when a concurrency problem was detected.</exception>
        /// <exception cref="DataStoreException">Thrown, when an unforseen <see cref="DataStoreException"/> occurred.</exception>
        Task ChangeUserAsync(User user, CancellationToken cancellationToken);
    }
}
