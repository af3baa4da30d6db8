/*
 * Returns a bool for a single access permission Guid.
 */
namespace QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;

public interface IVerifyAccessPermissionService
{
    bool HasPermission(Guid accessPermissionId);
}
