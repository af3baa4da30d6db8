using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement.Services
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to change a <see cref="UserProfileHierarchyLevel"/>.
    /// </summary>
    // ######################################################################
    public interface IChangeUserProfileHierarchyLevelDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="UserProfileHierarchyLevel"/>.
        /// </summary>
        // ######################################################################
        void ChangeUserProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel);

        // ######################################################################
        /// <summary>
        /// This method changes a <see cref="UserProfileHierarchyLevel"/> asynchronously.
        /// </summary>
        // ######################################################################
        Task ChangeUserProfileHierarchyLevelAsync(UserProfileHierarchyLevel userProfileHierarchyLevel, CancellationToken cancellationToken);
    }
}
