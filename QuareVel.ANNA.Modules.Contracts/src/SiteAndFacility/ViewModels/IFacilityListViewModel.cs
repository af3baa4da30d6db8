/*
 * Declares the empty IFacilityListViewModel contract; it requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;

public interface IFacilityListViewModel
{
}
