/*
 * ISiteFacilitySettingsViewModel is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels.Settings;

public interface ISiteFacilitySettingsViewModel
{
}
