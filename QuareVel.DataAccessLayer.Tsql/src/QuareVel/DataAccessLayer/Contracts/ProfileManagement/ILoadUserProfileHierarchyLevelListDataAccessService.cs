using System.Collections.Generic;
using QuareVel.ProfileManagement.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.DataAccessLayer.Contracts.ProfileManagement
{
    // ######################################################################
    /// <summary>
    /// This <see langword="interface"/> defines methods to load <see cref="UserProfileHierarchyLevel"/>s.
    /// </summary>
    // ######################################################################
    public interface ILoadUserProfileHierarchyLevelListDataAccessService
    {
        // ######################################################################
        /// <summary>
        /// This method loads the hierarchy levels, filtered by their active state when <paramref name="isActive"/> has a value.
        /// </summary>
        // ######################################################################
        IEnumerable<UserProfileHierarchyLevel> LoadProfileHierarchyLevels(bool? isActive);

        // ######################################################################
        /// <summary>
        /// This method loads the hierarchy levels, filtered by their active state when <paramref name="isActive"/> has a value asynchronously.
        /// </summary>
        // ######################################################################
        Task<IEnumerable<UserProfileHierarchyLevel>> LoadProfileHierarchyLevelsAsync(bool? isActive, CancellationToken cancellationToken);

        // ######################################################################
        /// <summary>
        /// This method loads the hierarchy level with the given ID.
        /// </summary>
        // ######################################################################
        UserProfileHierarchyLevel LoadProfileHierarchyLevel(Guid profileHierarchyLevelId);

        // ######################################################################
        /// <summary>
        /// This method loads the hierarchy level with the given ID asynchronously.
        /// </summary>
        // ######################################################################
        Task<UserProfileHierarchyLevel> LoadProfileHierarchyLevelAsync(Guid profileHierarchyLevelId, CancellationToken cancellationToken);
    }
}
