/*
 * Contract that reports whether any administrative user account is active, synchronously or
 * asynchronously.
 */
namespace QuareVel.UserManagement.Contracts.Services;

public interface IVerifyActiveAdministrativeUserAccountService
{
    bool IsAnyAdministrativeUserAccountActive();
    
    Task<bool> IsAnyAdministrativeUserAccountActiveAsync(CancellationToken cancellationToken);
}
