using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change the password of a user.
    /// </summary>
    // ######################################################################
    public interface IChangeUserPasswordDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new encrypted password and salt of the user and returns the modification time stamp.
        /// </summary>
        // ######################################################################
        DateTime ChangePassword(Guid userId, string encryptedPassword, Guid passwordSalt);

        // ######################################################################
        /// <summary>
        /// This method stores a new encrypted password and salt of the user and returns the modification time stamp asynchronously.
        /// </summary>
        // ######################################################################
        Task<DateTime> ChangePasswordAsync(Guid userId, string encryptedPassword, Guid passwordSalt, CancellationToken cancellationToken);
    }
}
