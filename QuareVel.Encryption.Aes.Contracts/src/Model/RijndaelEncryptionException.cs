using System;

namespace QuareVel.Encryption.Aes.Contracts.Model;

/// <summary>
/// Raised when data cannot be encrypted or decrypted; keeps the cipher's own error as the inner
/// cause.
/// </summary>
public class RijndaelEncryptionException : Exception
{
    public RijndaelEncryptionException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
