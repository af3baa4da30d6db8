using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to add a <see cref="UserProfileHierarchyLevel"/>.
    /// </summary>
    // ######################################################################
    public interface IAddUserProfileHierarchyLevelDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="UserProfileHierarchyLevel"/>.
        /// </summary>
        // ######################################################################
        void AddUserProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel);

        // ######################################################################
        /// <summary>
        /// This method stores a new <see cref="UserProfileHierarchyLevel"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task AddUserProfileHierarchyLevelAsync(UserProfileHierarchyLevel userProfileHierarchyLevel, CancellationToken cancellationToken);
    }
}
