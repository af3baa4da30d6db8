using System;

namespace QuareVel.Hashing.Md5.Contracts.Services;

/// <summary>
/// Computes MD5 hashes of texts (UTF-8), byte arrays and files.
/// </summary>
public interface IProvideMd5HashComputationService
{
    /// <summary>
    /// Returns the hash of the text as 32 lowercase hex characters, or an empty string for null or empty text.
    /// </summary>
    string GetMd5Hash(string text);

    /// <summary>
    /// Returns the 16 hash bytes of the value.
    /// </summary>
    byte[] GetMd5HashBinary(byte[] value);

    /// <summary>
    /// Returns the 16 hash bytes of the text, or an empty array for null or empty text.
    /// </summary>
    byte[] GetMd5HashBinary(string text);

    /// <summary>
    /// Returns the hash of the text as a Guid, or Guid.Empty for null or empty text.
    /// </summary>
    Guid GetMd5HashGuid(string text);

    /// <summary>
    /// Returns the hash of the value as 32 lowercase hex characters.
    /// </summary>
    string GetMdHash(byte[] value);

    /// <summary>
    /// Returns the hash of the file's content as 32 lowercase hex characters.
    /// </summary>
    string GetMd5HashOfFile(string fileName);
}
