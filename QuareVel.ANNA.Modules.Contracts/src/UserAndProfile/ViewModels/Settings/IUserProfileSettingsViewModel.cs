/*
 * Declares the empty IUserProfileSettingsViewModel contract; it requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels.Settings;

public interface IUserProfileSettingsViewModel
{
}
