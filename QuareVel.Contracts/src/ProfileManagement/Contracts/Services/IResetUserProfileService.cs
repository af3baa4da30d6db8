/*
 * Attempts to reset the administrator profile once and reports the outcome as a bool.
 */
namespace QuareVel.ProfileManagement.Contracts.Services;

public interface IResetUserProfileService
{
    bool TryResetAdministratorUserProfile();
}
