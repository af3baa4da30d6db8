using System.Threading.Tasks;
using System.Threading;
using System;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to delete a <see cref="Model.User"/>.
    /// </summary>
    // ######################################################################
    public interface IDeleteUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="Model.User"/> that matches a special ID.
        /// </summary>
        /// <param name="userId">
        /// The ID of the <see cref="Model.User"/> to be deleted.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="userId"/> is empty.</exception>
        // ######################################################################
        void DeleteUser(Guid userId);

        // ######################################################################
        /// <summary>
        /// This method deletes a <see cref="Model.User"/> that matches a special ID.
        /// </summary>
        /// <param name="userId">
        /// The ID of the <see cref="Model.User"/> to be deleted.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token to cancel the method via other thread.
        /// </param>
        /// <returns>
        /// An awaitable task.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="userId"/> is empty.</exception>
        Task DeleteUserAsync(Guid userId, CancellationToken cancellationToken);
    }
}
