/*
 * Contract that checks a password against its encrypted form and Guid salt.
 */
namespace QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;

public interface IValidatePasswordService
{
    bool IsPasswordValid(string encryptedPassword, string password, Guid passwordSalt);
}
