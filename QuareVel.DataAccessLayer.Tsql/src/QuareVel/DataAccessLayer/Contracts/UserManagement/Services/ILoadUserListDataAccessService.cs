using System.Collections.Generic;
using QuareVel.UserManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load lists of <see cref="User"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadUserListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads all users, or only the active ones.
        /// </summary>
        // ######################################################################
        IEnumerable<User> LoadUsers(bool loadActiveUsersOnly);

        // ######################################################################
        /// <summary>
        /// This method loads all users, or only the active ones asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<User>> LoadUsersAsync(bool loadActiveUsersOnly, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the users with the given IDs.
        /// </summary>
        // ######################################################################
        IEnumerable<User> LoadUsers(IEnumerable<Guid> userIds);

        // ######################################################################
        /// <summary>
        /// This method loads the users with the given IDs asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<User>> LoadUsersAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken);
    }
}
