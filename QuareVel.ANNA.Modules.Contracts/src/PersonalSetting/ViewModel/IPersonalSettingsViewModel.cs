/*
 * IPersonalSettingsViewModel is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.PersonalSetting.ViewModel;

public interface IPersonalSettingsViewModel
{
}
