using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to unlock a user.
    /// </summary>
    // ######################################################################
    public interface IUnlockUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method unlocks the user with the given ID and returns whether it succeeded, with the modification time stamp.
        /// </summary>
        // ######################################################################
        (bool Success, DateTime Modified) UnlockUser(Guid userId);

        // ######################################################################
        /// <summary>
        /// This method unlocks the user with the given ID and returns whether it succeeded, with the modification time stamp asynchronously.
        /// </summary>
        // ######################################################################
        Task<(bool Success, DateTime Modified)> UnlockUserAsync(Guid userId, CancellationToken cancellationToken);
    }
}
