/*
 * Contract that tries to recover the administrative user account using a given password.
 */
namespace QuareVel.UserManagement.Contracts.Services;

public interface IProvideUserLoginRecoveryService
{
    bool TryRecoverAdministrativeUserAccount(string password);
}
