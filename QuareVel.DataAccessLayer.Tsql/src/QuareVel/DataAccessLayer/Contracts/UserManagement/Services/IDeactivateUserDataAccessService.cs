using QuareVel.UserManagement.Model;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to deactivate a <see cref="User"/>.
    /// </summary>
    // ######################################################################
    public interface IDeactivateUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deactivates a <see cref="User"/>.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be deactivated.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        // ######################################################################
        void DeactivateUser(User user);

        // ######################################################################
        /// <summary>
        /// This method deactivates a <see cref="User"/> asynchronously.
        /// </summary>
        /// <param name="user">The <see cref="User"/> that shall be deactivated.</param>
        /// <param name="cancellationToken">The cancellation token for async operation.</param>
        /// <returns>The task that represents the async operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        Task DeactivateUserAsync(User user, CancellationToken cancellationToken);
    }
}
