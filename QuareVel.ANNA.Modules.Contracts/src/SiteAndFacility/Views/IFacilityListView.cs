/*
 * Declares the empty IFacilityListView contract; it requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views;

public interface IFacilityListView
{
}
