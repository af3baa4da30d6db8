using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

/// <summary>
/// Adds or updates one profile-to-permission link; each call returns a success flag and an optional
/// id.
/// </summary>
public interface ISaveProfileAccessPermissionAssociationService
{
    (bool, Guid?) AddProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

    Task<(bool, Guid?)> AddProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
    
    (bool, Guid?) UpdateProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

    /// <summary>
    /// Asynchronous form of the update, with the same tuple result as the synchronous call.
    /// </summary>
    Task<(bool, Guid?)> UpdateProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
}
