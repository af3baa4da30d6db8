/*
 * Encrypts and decrypts with the RSA key held in the container named by the given CspParameters,
 * either as text through UTF-8 and Base64 or as raw bytes. The string methods check their input,
 * convert it, and hand off to Encrypt or Decrypt. Those each open a fresh provider for a single
 * call and dispose it. The false flag selects PKCS#1 v1.5 padding, so one call takes at most the
 * key size in bytes minus 11. For a 2048-bit key that is 256 − 11 = 245 bytes.
 */
using System.Security.Cryptography;
using System.Text;
using QuareVel.Encryption.Rsa.Contracts.Services;

namespace QuareVel.Encryption.Rsa.Services;

internal sealed class RsaEncryptionService : IProvideRsaEncryptionService
{
    public string EncryptStringToBase64(string plainText, CspParameters cspParameters)
    {
        if (string.IsNullOrEmpty(plainText))
        {
            throw new ArgumentNullException(nameof(plainText));
        }

        if (cspParameters is null)
        {
            throw new ArgumentNullException(nameof(cspParameters));
        }

        // The limit applies to the encoded bytes. For example, 200 characters that take two bytes
        // each in UTF-8 make 400 bytes, which is more than 245.
        var encodedPlainText = Encoding.UTF8.GetBytes(plainText);

        var encryptedBytes = Encrypt(encodedPlainText, cspParameters);

        var returnValue = Convert.ToBase64String(encryptedBytes);

        return returnValue;
    }

    public string DecryptBase64ToString(string base64EncodedString, CspParameters cspParameters)
    {
        if (string.IsNullOrEmpty(base64EncodedString))
        {
            throw new ArgumentNullException(nameof(base64EncodedString));
        }

        if (cspParameters is null)
        {
            throw new ArgumentNullException(nameof(cspParameters));
        }

        // Malformed Base64 throws FormatException here, before any key container is opened.
        var encryptedBytes = Convert.FromBase64String(base64EncodedString);

        var plainData = Decrypt(encryptedBytes, cspParameters);

        var plainText = Encoding.UTF8.GetString(plainData);

        return plainText;
    }

    public byte[] Encrypt(byte[] plainData, CspParameters cspParameters)
    {
        if (plainData.Length == 0)
        {
            throw new ArgumentOutOfRangeException(nameof(plainData));
        }

        if (cspParameters is null)
        {
            throw new ArgumentNullException(nameof(cspParameters));
        }

        byte[]? encryptedData;

        // If the named container has no key yet, opening it here generates one and stores it. Data
        // can still be encrypted, but only that new key will decrypt it.
        using (var rsa = new RSACryptoServiceProvider(cspParameters))
        {
            encryptedData = rsa.Encrypt(plainData, false);
        }

        return encryptedData ?? Array.Empty<byte>();
    }

    public byte[] Decrypt(byte[] encryptedData, CspParameters cspParameters)
    {
        if (encryptedData.Length == 0)
        {
            throw new ArgumentOutOfRangeException(nameof(encryptedData));
        }

        if (cspParameters is null)
        {
            throw new ArgumentNullException(nameof(cspParameters));
        }

        byte[]? plainData;

        using (var rsa = new RSACryptoServiceProvider(cspParameters))
        {
            // Only the key that encrypted the data can decrypt it. A different key or corrupted
            // input throws CryptographicException.
            plainData = rsa.Decrypt(encryptedData
                , false);
        }

        return plainData ?? Array.Empty<byte>();
    }
}
