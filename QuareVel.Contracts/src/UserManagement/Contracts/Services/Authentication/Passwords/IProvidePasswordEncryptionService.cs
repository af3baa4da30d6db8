/*
 * Contract that turns a password and a Guid salt into an encrypted string.
 */
namespace QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;

public interface IProvidePasswordEncryptionService
{
    public string EncryptWithSalt(string password, Guid salt);
}
