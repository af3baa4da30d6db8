/*
 * Write contract for profile–access-permission associations, with separate add and update
 * operations, each synchronous or asynchronous with cancellation. Every call returns a named
 * tuple: isSuccessful, plus a nullable Guid named messageId.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

public interface ISaveProfileAccessPermissionAssociationService
{
    (bool isSuccessful, Guid? messageId) AddProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

    Task<(bool isSuccessful, Guid? messageId)> AddProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
    
    (bool isSuccessful, Guid? messageId) UpdateProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

    Task<(bool isSuccessful, Guid? messageId)> UpdateProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
}
