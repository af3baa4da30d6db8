using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

/// <summary>
/// Adds or updates user profile hierarchy levels.
/// </summary>
public interface ISaveUserProfileHierarchyLevelService
{
    (bool, Guid?) AddProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel);

    Task<(bool, Guid?)> AddProfileHierarchyLevelAsync(
        UserProfileHierarchyLevel userProfileHierarchyLevel,
        CancellationToken cancellationToken);

    (bool, Guid?) UpdateProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel);

    Task<(bool, Guid?)> UpdateProfileHierarchyLevelAsync(
        UserProfileHierarchyLevel userProfileHierarchyLevel,
        CancellationToken cancellationToken);
}
