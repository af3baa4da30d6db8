/*
 * Declares user sign-in and sign-out: LoginUser takes a name and password, AutoLoginUser takes
 * only a user id, and both return a result record paired with a user record that the signature
 * allows to be null.
 */
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.UserManagement.Contracts.Services.Authentication;

/// <summary>
/// Signs users in by name and password or by id, and signs the current user out.
/// </summary>
public interface IAuthenticateUserService
{
    (AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation) LoginUser(string loginName, string loginPassword);

    Task<(AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation)> LoginUserAsync(string loginName, string loginPassword, CancellationToken cancellationToken);
    
    (AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation) AutoLoginUser(Guid autoLoginUserId);

    Task<(AuthenticationResultInformation AuthenticationResultInformation, AuthenticationUserInformation? AuthenticationUserInformation)> AutoLoginUserAsync(Guid autoLoginUserId, CancellationToken cancellationToken);

    /// <summary>
    /// Takes no user and returns nothing, so the implementation must itself know which user is
    /// current.
    /// </summary>
    void LogoutCurrentUser();
}
