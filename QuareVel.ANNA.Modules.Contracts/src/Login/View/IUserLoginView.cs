/*
 * Declares IUserLoginView, a contract that has no members at all.
 */
namespace QuareVel.ANNA.Modules.Contracts.Login.View;

public interface IUserLoginView
{
}
