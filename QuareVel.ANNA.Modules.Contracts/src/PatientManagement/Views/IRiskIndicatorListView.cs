/*
 * Declares the empty IRiskIndicatorListView contract; it requires no members.
 */
namespace QuareVel.ANNA.Modules.Contracts.PatientManagement.Views;

public interface IRiskIndicatorListView
{
}
