/*
 * Contract that tries to reset the predefined admin account with a plain-text password.
 */
namespace QuareVel.UserManagement.Contracts.Services;

public interface IResetUserAccountService
{
    bool TryResetPredefinedAdminAccount(string plainTextPassword);
}
