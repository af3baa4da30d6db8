/*
 * Encrypts and decrypts byte arrays with AES in CBC mode without padding. Both public methods
 * reject null data and hand off to one shared transform, which checks the key and IV, sets up the
 * cipher and turns any CryptographicException into a RijndaelEncryptionException naming the
 * direction and byte count.
 */
using System.Security.Cryptography;
using QuareVel.Encryption.Aes.Contracts.Model;
using QuareVel.Encryption.Aes.Contracts.Services;

namespace QuareVel.Encryption.Aes.Rijndael.Services;

/// <summary>
/// Rijndael with 16-byte blocks (AES) in CBC mode and without padding.
/// </summary>
internal sealed class RijndaelEncryptionService : IProvideRijndaelEncryptionService
{
    public byte[] Encrypt(byte[] plainData, byte[] iv, byte[] key)
    {
        if (plainData is null)
        {
            throw new ArgumentNullException(nameof(plainData));
        }

        return Transform(plainData, iv, key, true);
    }

    public byte[] Decrypt(byte[] encryptedData, byte[] iv, byte[] key)
    {
        if (encryptedData is null)
        {
            throw new ArgumentNullException(nameof(encryptedData));
        }

        return Transform(encryptedData, iv, key, false);
    }

    private static byte[] Transform(byte[] data, byte[] iv, byte[] key, bool encrypt)
    {
        if (iv is null)
        {
            throw new ArgumentNullException(nameof(iv));
        }

        if (key is null)
        {
            throw new ArgumentNullException(nameof(key));
        }

        try
        {
            using var rijndael = System.Security.Cryptography.Rijndael.Create();
            rijndael.BlockSize = 128;
            rijndael.Mode = CipherMode.CBC;
            // With no padding, data must be whole 16-byte blocks: 32 bytes give 32 bytes back,
            // while 20 bytes make TransformFinalBlock throw.
            rijndael.Padding = PaddingMode.None;
            // A key of other than 16, 24 or 32 bytes, or an IV other than 16 bytes, fails here and
            // is reported through the catch below.
            rijndael.Key = key;
            rijndael.IV = iv;

            using var transform = encrypt ? rijndael.CreateEncryptor() : rijndael.CreateDecryptor();

            return transform.TransformFinalBlock(data, 0, data.Length);
        }
        catch (CryptographicException exception)
        {
            throw new RijndaelEncryptionException(
                $"Failure while {(encrypt ? "encrypting" : "decrypting")} {data.Length} bytes.", exception);
        }
    }
}
