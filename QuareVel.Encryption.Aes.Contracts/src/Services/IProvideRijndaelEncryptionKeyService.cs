namespace QuareVel.Encryption.Aes.Contracts.Services;

/// <summary>
/// Holds the key and initialization vector shared by every encrypting and decrypting service.
/// </summary>
public interface IProvideRijndaelEncryptionKeyService
{
    byte[] Iv { get; }

    byte[] Key { get; }
}
