using System.Threading.Tasks;
using System.Threading;
using System;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check on duplicates of the
    /// <see cref="Model.User.LoginName"/>.
    /// </summary>
    // ######################################################################
    public interface IVerifyDuplicateLoginNameDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method gets the number of users with a special login name without check on user identifier.
        /// </summary>
        /// <param name="loginName">The expected login name.</param>
        /// <param name="userIdOwner">The owner of login name.</param>
        /// <returns>
        /// The number of users with a special login name.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="loginName"></paramref> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="loginName"></paramref> or <paramref name="userIdOwner"/> is empty or a white space.</exception>
        // ######################################################################
        int GetNumberOfLoginNameInUse(string loginName, Guid? userIdOwner = null);

        // ######################################################################
        /// <summary>
        /// This method gets the number of users with a special login name without check on user identifier asynchronously.
        /// </summary>
        /// <param name="loginName">The expected login name.</param>
        /// <param name="userIdOwner">The owner of login name.</param>
        /// <param name="cancellationToken">The cancellation token for asynchronous operation.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="loginName"></paramref> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="loginName"></paramref> or <paramref name="userIdOwner"/> is empty or a white space.</exception>
        // ######################################################################
        Task<int> GetNumberOfLoginNameInUseAsync(string loginName, Guid? userIdOwner, CancellationToken cancellationToken);
    }
}
