using System.Security.Cryptography;

namespace QuareVel.Encryption.Rsa.Contracts.Services;

/// <summary>
/// Encrypts and decrypts with the RSA key held in the key container that the parameters name.
/// </summary>
public interface IProvideRsaEncryptionService
{
    /// <summary>
    /// Encrypts the UTF-8 bytes of the text and returns them as Base64.
    /// </summary>
    string EncryptStringToBase64(string plainText, CspParameters cspParameters);

    string DecryptBase64ToString(string base64EncodedString, CspParameters cspParameters);

    byte[] Encrypt(byte[] plainData, CspParameters cspParameters);

    byte[] Decrypt(byte[] encryptedData, CspParameters cspParameters);
}
