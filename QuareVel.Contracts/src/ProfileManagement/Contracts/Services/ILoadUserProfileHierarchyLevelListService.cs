/*
 * Loads user profile hierarchy levels filtered by a nullable isActive flag, or one level by id,
 * each with a cancellable async twin under a shared name.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

public interface ILoadUserProfileHierarchyLevelListService
{
    IEnumerable<UserProfileHierarchyLevel> Load(bool? isActive);

    Task<IEnumerable<UserProfileHierarchyLevel>> LoadAsync(
        bool? isActive,
        CancellationToken cancellationToken);

    UserProfileHierarchyLevel Load(Guid userProfileHierarchyLevelId);

    Task<UserProfileHierarchyLevel> LoadAsync(
        Guid userProfileHierarchyLevelId,
        CancellationToken cancellationToken);
}
