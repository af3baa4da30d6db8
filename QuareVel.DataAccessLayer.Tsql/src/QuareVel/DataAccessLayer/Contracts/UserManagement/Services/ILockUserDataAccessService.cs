using System;

namespace QuareVel.DataAccessLayer.Contracts.UserManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines a method to lock a user.
    /// </summary>
    // ######################################################################
    public interface ILockUserDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method locks the user with the given ID and returns whether it was locked.
        /// </summary>
        // ######################################################################
        bool TryLockUser(Guid userId);
    }
}
