/*
 * Verifies a password by hashing it again with the stored salt through the password hash service
 * and comparing the result with the stored hash.
 */
using System;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;

namespace QuareVel.UserManagement.Services.Authentication.Passwords;

internal class PasswordValidationService : IValidatePasswordService
{
    private readonly IProvidePasswordEncryptionService _passwordEncryptionService;

    public PasswordValidationService(IProvidePasswordEncryptionService passwordEncryptionService)
    {
        _passwordEncryptionService = passwordEncryptionService ?? throw new ArgumentNullException(nameof(passwordEncryptionService));
    }

    public bool IsPasswordValid(string? encryptedPassword, string? password, Guid passwordSalt)
    {
        // Checked here as well as in EncryptWithSalt, so the exception names this method's
        // parameter.
        if (passwordSalt == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(passwordSalt));

        var passwordEncrypted = _passwordEncryptionService.EncryptWithSalt(password, passwordSalt);
        // The comparison is ordinal and case-insensitive, so hash strings that differ only in
        // letter case still match.
        return string.Equals(passwordEncrypted, encryptedPassword, StringComparison.OrdinalIgnoreCase);
    }
}
