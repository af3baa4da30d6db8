namespace QuareVel.Hashing.Md5.Contracts.Services;

/// <summary>
/// Converts MD5 hashes between their 16 bytes and their 32 hex characters.
/// </summary>
public interface IProvideMd5HashConverterService
{
    /// <summary>
    /// Parses 32 hex characters into the 16 hash bytes.
    /// </summary>
    byte[] ConvertFromHex(string md5Hash);

    /// <summary>
    /// Formats the 16 hash bytes as 32 lowercase hex characters.
    /// </summary>
    string ConvertToHex(byte[] md5Hash);
}
