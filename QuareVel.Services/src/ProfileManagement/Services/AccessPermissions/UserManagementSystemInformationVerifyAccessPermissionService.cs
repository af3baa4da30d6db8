/*
 * Answers permission checks from the currently authenticated user's information. It looks the
 * permission id up in that user's access permission map and treats anything that cannot be
 * resolved as not granted.
 */
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.ProfileManagement.Services.AccessPermissions;

internal class UserManagementSystemInformationVerifyAccessPermissionService : IVerifyAccessPermissionService
{
    private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;

    /// <summary>
    /// Initialises a new instance of the
    /// <see cref="UserManagementSystemInformationVerifyAccessPermissionService" />
    /// class.
    /// </summary>
    /// <exception cref="ArgumentNullException">userManagementSystemInformationService</exception>
    public UserManagementSystemInformationVerifyAccessPermissionService(IUserManagementSystemInformationService userManagementSystemInformationService)
    {
        _userManagementSystemInformationService = userManagementSystemInformationService ?? throw new ArgumentNullException(nameof(userManagementSystemInformationService));
    }

    /// <summary>
    /// Determines whether the authenticated user has the specified
    /// access permission.
    /// </summary>
    public bool HasPermission(Guid accessPermissionId)
    {
        // Starts false so that a missing user, a missing permission map or an absent id all yield
        // false. On a miss, TryGetValue also writes the default false, and the nullable bool from
        // the chained call is discarded. Example: an id mapped to false returns false, and one
        // mapped to true returns true.
        var isPermissionGiven = false;
        _ = _userManagementSystemInformationService.AuthenticationUserInformation?.AccessPermissions?.TryGetValue(accessPermissionId,
            out isPermissionGiven);
        return isPermissionGiven;
    }
}
