using QuareVel.Encryption.Aes.Contracts.Services;

namespace QuareVel.Encryption.Aes.Rijndael.Services;

/// <summary>
/// The key shared with the device is not part of these sources, so a key and IV are generated
/// once per instance.
/// </summary>
internal sealed class RijndaelEncryptionKeyProviderService : IProvideRijndaelEncryptionKeyService
{
    public RijndaelEncryptionKeyProviderService()
    {
        using var rijndael = System.Security.Cryptography.Rijndael.Create();

        Key = rijndael.Key;
        Iv = rijndael.IV;
    }

    public byte[] Iv { get; }

    public byte[] Key { get; }
}
