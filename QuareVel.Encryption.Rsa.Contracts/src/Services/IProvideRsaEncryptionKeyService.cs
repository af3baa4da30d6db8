using System.Security.Cryptography;

namespace QuareVel.Encryption.Rsa.Contracts.Services;

/// <summary>
/// Manages RSA keys kept in named key containers of the machine key store.
/// </summary>
public interface IProvideRsaEncryptionKeyService
{
    /// <summary>
    /// Returns the parameters of the named container, creating and keeping its key on first use.
    /// </summary>
    CspParameters Get(string containerName);

    void Save(CspParameters cspParameters);

    /// <summary>
    /// Removes the key from its container; what it encrypted can no longer be decrypted.
    /// </summary>
    void Delete(CspParameters cspParameters);
}
