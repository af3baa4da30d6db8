/*
 * Contract that yields the platform's profile permission ids as a sequence of Guids.
 */
namespace QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

public interface IProvidePlatformProfilePermissionsService
{
    IEnumerable<Guid> GetAll();
}
