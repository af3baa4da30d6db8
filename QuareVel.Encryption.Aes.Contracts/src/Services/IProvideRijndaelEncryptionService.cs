namespace QuareVel.Encryption.Aes.Contracts.Services;

/// <summary>
/// Symmetric encryption of device payloads. The cipher adds no padding: callers pass whole
/// 16-byte blocks.
/// </summary>
public interface IProvideRijndaelEncryptionService
{
    byte[] Encrypt(byte[] plainData, byte[] iv, byte[] key);

    byte[] Decrypt(byte[] encryptedData, byte[] iv, byte[] key);
}
