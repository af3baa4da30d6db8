/*
 * IUserLoginViewModel is an empty contract with no members to implement.
 */
namespace QuareVel.ANNA.Modules.Contracts.Login.ViewModel;

public interface IUserLoginViewModel
{
}
