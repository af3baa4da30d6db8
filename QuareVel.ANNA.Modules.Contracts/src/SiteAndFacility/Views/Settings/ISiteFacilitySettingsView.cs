/*
 * ISiteFacilitySettingsView is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views.Settings;

public interface ISiteFacilitySettingsView
{
}
