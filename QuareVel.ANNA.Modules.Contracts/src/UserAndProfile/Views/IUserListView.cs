/*
 * Declares IUserListView, a contract that has no members at all.
 */
namespace QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views;

public interface IUserListView
{
}
