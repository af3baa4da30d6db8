/*
 * Declares how a profile and its permission associations are written together. Each call takes one
 * UserProfile plus a sequence of associations and returns a named Success flag with a nullable
 * ErrorId.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

/// <summary>
/// Adds or updates a profile together with its permission associations.
/// </summary>
public interface ISaveProfileService
{
    (bool Success, Guid? ErrorId) AddProfile(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations);

    /// <summary>
    /// Async counterpart of AddProfile with the same inputs and result, plus a CancellationToken.
    /// </summary>
    Task<(bool Success, Guid? ErrorId)> AddProfileAsync(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations,
        CancellationToken cancellationToken);

    (bool Success, Guid? ErrorId) UpdateProfile(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations);

    /// <summary>
    /// Async counterpart of UpdateProfile with the same inputs and result.
    /// </summary>
    Task<(bool Success, Guid? ErrorId)> UpdateProfileAsync(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations,
        CancellationToken cancellationToken);
}
