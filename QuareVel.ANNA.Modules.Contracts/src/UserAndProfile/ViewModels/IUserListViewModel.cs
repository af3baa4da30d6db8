/*
 * IUserListViewModel is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels;

public interface IUserListViewModel
{
}
