/*
 * GetAll returns permission categories, and a second method separately returns device-specific
 * profile permissions.
 */
using QuareVel.ProfileManagement.Model;

namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IProvideApplicationPlatformProfilePermissionCategoriesService
{
    IEnumerable<ProfilePermissionCategory> GetAll();

    IEnumerable<ProfilePermission> GetDeviceSpecificPermissions();
}
