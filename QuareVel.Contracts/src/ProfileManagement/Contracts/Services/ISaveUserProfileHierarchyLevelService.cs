/*
 * Declares add and update of a single UserProfileHierarchyLevel. Each comes in a synchronous form
 * and a Task form that takes a CancellationToken, and all four return a Success flag and a
 * nullable ErrorId.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

/// <summary>
/// Adds or updates user profile hierarchy levels.
/// </summary>
public interface ISaveUserProfileHierarchyLevelService
{
    (bool Success, Guid? ErrorId) AddProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel);

    /// <summary>
    /// Async form of AddProfileHierarchyLevel.
    /// </summary>
    Task<(bool Success, Guid? ErrorId)> AddProfileHierarchyLevelAsync(
        UserProfileHierarchyLevel userProfileHierarchyLevel,
        CancellationToken cancellationToken);

    (bool Success, Guid? ErrorId) UpdateProfileHierarchyLevel(UserProfileHierarchyLevel userProfileHierarchyLevel);

    /// <summary>
    /// Async form of UpdateProfileHierarchyLevel with the same result shape.
    /// </summary>
    Task<(bool Success, Guid? ErrorId)> UpdateProfileHierarchyLevelAsync(
        UserProfileHierarchyLevel userProfileHierarchyLevel,
        CancellationToken cancellationToken);
}
