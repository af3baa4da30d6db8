/*
 * IUserProfileSettingsView is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views.Settings;

public interface IUserProfileSettingsView
{
}
