using QuareVel.UserManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load a single <see cref="User"/>.
    /// </summary>
    // ######################################################################
    public interface ILoadSingleUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the <see cref="User"/> with the given ID.
        /// </summary>
        // ######################################################################
        User LoadUserById(Guid userId);

        // ######################################################################
        /// <summary>
        /// This method loads the <see cref="User"/> with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<User> LoadUserByIdAsync(Guid userId, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the <see cref="User"/> with the given login name.
        /// </summary>
        // ######################################################################
        User LoadUserByLoginName(string loginName);

        // ######################################################################
        /// <summary>
        /// This method loads the <see cref="User"/> with the given login name asynchronously.
        /// </summary>
        // ######################################################################
        Task<User> LoadUserByLoginNameAsync(string loginName, CancellationToken cancellationToken);
    }
}
