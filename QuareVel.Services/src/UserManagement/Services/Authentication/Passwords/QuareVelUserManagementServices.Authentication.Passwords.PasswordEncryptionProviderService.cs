/*
 * Turns a password and its salt into an MD5 hash string. The password's UTF-16 little-endian bytes
 * are followed by the salt Guid's 16 bytes, and the combined buffer is handed to the injected MD5
 * service.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;

namespace QuareVel.UserManagement.Services.Authentication.Passwords;

internal class PasswordEncryptionProviderService : IProvidePasswordEncryptionService
{
    private readonly IProvideMd5HashComputationService _md5HashService;

    public PasswordEncryptionProviderService(IProvideMd5HashComputationService md5HashService)
    {
        _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
    }

    public string EncryptWithSalt(string? password, Guid salt)
    {
        // An empty salt is rejected, so every hash includes a non-empty salt.
        if (salt == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(salt));

        var passwordBytes = new List<byte>();
        // A null password hashes like an empty one, leaving only the 16 salt bytes; e.g. "ab"
        // gives 4 password bytes plus 16 salt bytes, 20 in all.
        var cryptPassword = password ?? string.Empty;
        passwordBytes.AddRange(Encoding.Unicode.GetBytes(cryptPassword));
        passwordBytes.AddRange(salt.ToByteArray());

        var hashPassword = _md5HashService.GetMdHash(passwordBytes.ToArray())!;

        return hashPassword;
    }
}
