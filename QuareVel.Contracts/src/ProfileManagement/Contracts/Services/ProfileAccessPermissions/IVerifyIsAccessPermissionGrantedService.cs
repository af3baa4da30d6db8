/*
 * Contract that answers whether access is granted for a given set of permission ids, synchronously
 * or asynchronously.
 */
namespace QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;

public interface IVerifyIsAccessPermissionGrantedService
{
    bool IsAccessPermissionGranted(IEnumerable<Guid> accessPermissions);
    
    Task<bool> IsAccessPermissionGrantedAsync(IEnumerable<Guid> accessPermissions, CancellationToken cancellationToken);
}
