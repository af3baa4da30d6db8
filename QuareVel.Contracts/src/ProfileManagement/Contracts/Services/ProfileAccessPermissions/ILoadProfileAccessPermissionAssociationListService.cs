/*
 * Read contract for profile–access-permission associations, which can be selected three ways: by
 * one profile id, by a DtoAccessPermissionLoadFilter, or by a collection of access permission ids.
 * Each lookup has a synchronous form and an async form that takes a CancellationToken.
 */
using QuareVel.Dto.ProfileManagement;
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

public interface ILoadProfileAccessPermissionAssociationListService
{
    IEnumerable<ProfileAccessPermissionAssociation> Load(Guid profileId);

    Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadAsync(Guid profileId, CancellationToken cancellationToken);
    
    IEnumerable<ProfileAccessPermissionAssociation> LoadByFilter(DtoAccessPermissionLoadFilter dtoUserProfileAccessPermissionFilter);

    Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadByFilterAsync(DtoAccessPermissionLoadFilter dtoUserProfileAccessPermissionFilter, CancellationToken cancellationToken);
    
    /// <summary>
    /// Accepts a collection of ids even though the method name is singular.
    /// </summary>
    IEnumerable<ProfileAccessPermissionAssociation> LoadByAccessPermissionId(IEnumerable<Guid> accessPermissionIds);

    Task<IEnumerable<ProfileAccessPermissionAssociation>> LoadByAccessPermissionIdAsync(IEnumerable<Guid> accessPermissionIds, CancellationToken cancellationToken);
}
