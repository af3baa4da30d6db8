/*
 * ILocationListView declares no members; implementing it needs nothing further.
 */
namespace QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views;

public interface ILocationListView
{
}
