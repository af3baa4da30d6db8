/*
 * Contract for removing one profile–access-permission association, synchronously or asynchronously
 * with cancellation; both forms return an unnamed tuple of a bool and a nullable Guid.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

public interface IDeleteProfileAccessPermissionAssociationService
{
    (bool, Guid?) DeleteProfileAccessPermissionAssociation(ProfileAccessPermissionAssociation association);

    Task<(bool, Guid?)> DeleteProfileAccessPermissionAssociationAsync(ProfileAccessPermissionAssociation association, CancellationToken cancellationToken);
}
