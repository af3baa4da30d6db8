using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to check on duplicates of a user profile hierarchy level.
    /// </summary>
    // ######################################################################
    public interface IVerifyDuplicateUserProfileHierarchyLevelDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method returns whether the hierarchy level is already in use.
        /// </summary>
        // ######################################################################
        bool IsUserProfileHierarchyLevelDuplicate(int profileHierarchyLevel);

        // ######################################################################
        /// <summary>
        /// This method returns whether the hierarchy level is already in use asynchronously.
        /// </summary>
        // ######################################################################
        Task<bool> IsUserProfileHierarchyLevelDuplicateAsync(int profileHierarchyLevel, CancellationToken cancellationToken);
    }
}
