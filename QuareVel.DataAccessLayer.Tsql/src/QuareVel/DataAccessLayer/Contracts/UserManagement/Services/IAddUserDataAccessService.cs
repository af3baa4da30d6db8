using QuareVel.UserManagement.Model;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a <see cref="User"/>.
    /// </summary>
    // ######################################################################
    public interface IAddUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="User"/>.
        /// </summary>
        /// <param name="user">
        /// The <see cref="User"/> that shall be stored.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        // ######################################################################
        void AddUser(User user);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="User"/>.
        /// </summary>
        /// <param name="user">The <see cref="User"/> that shall be stored.</param>
        /// <param name="cancellationToken">The cancellation token for async operation.</param>
        /// <exception cref="ArgumentNullException"><paramref name="user"/> is <see langword="null"/>.</exception>
        // ######################################################################
        Task AddUserAsync(User user, CancellationToken cancellationToken);
    }
}
