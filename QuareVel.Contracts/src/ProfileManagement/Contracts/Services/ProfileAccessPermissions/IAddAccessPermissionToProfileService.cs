/*
 * Contract that seeds a profile with access permission ids, synchronously or asynchronously with
 * cancellation, returning a DtoBusinessEntity.
 */
using QuareVel.Dto;

namespace QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

public interface IAddAccessPermissionToProfileService
{
    DtoBusinessEntity Seed(Guid profileId, IEnumerable<Guid> accessPermissions);

    Task<DtoBusinessEntity> SeedAsync(Guid profileId, IEnumerable<Guid> accessPermissions, CancellationToken cancellationToken);
}
