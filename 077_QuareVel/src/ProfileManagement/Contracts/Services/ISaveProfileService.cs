using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

/// <summary>
/// Adds or updates a profile together with its permission associations.
/// </summary>
public interface ISaveProfileService
{
    (bool, Guid?) AddProfile(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations);

    Task<(bool, Guid?)> AddProfileAsync(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations,
        CancellationToken cancellationToken);

    (bool, Guid?  ) UpdateProfile(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations);

    Task<(bool, Guid?)> UpdateProfileAsync(
        UserProfile profile,
        IEnumerable<ProfileAccessPermissionAssociation> profileAccessPermissionAssociations,
        CancellationToken cancellationToken);
}
