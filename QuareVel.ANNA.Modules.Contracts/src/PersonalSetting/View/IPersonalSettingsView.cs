/*
 * Declares IPersonalSettingsView, a contract that has no members at all.
 */
namespace QuareVel.ANNA.Modules.Contracts.PersonalSetting.View;

public interface IPersonalSettingsView
{
}
