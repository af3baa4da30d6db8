/*
 * Computes MD5 digests of strings, byte arrays and files, returning them as bytes, lowercase hex
 * strings or a Guid. String overloads encode the text as UTF-8 and delegate to the byte-array
 * overload. That overload and the file method share one provider created in the constructor. Every
 * string result is formatted by HashToString.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuareVel.Hashing.Md5.Contracts.Services;

namespace QuareVel.Hashing.Md5.Services;

/// <summary>
/// Implements <see cref="IProvideMd5HashComputationService"/>.
/// </summary>
internal class Md5HashComputationService : IProvideMd5HashComputationService
{
    #region Fields

    /// <summary>
    /// Created once per service instance and reused by every hash computation.
    /// </summary>
    private readonly MD5CryptoServiceProvider _mD5CryptoServiceProvider;

    #endregion

    public Md5HashComputationService()
    {
        _mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
    }

    /// <param name="text">The text to be hashed.</param>
    public string GetMd5Hash(string text)
    {
        // Null or empty text yields an empty string, not the digest of zero bytes.
        if (string.IsNullOrEmpty(text))
            return string.Empty;

        var md5Hash = GetMd5HashBinary(text);
        var hashString = HashToString(md5Hash);

        return hashString;
    }

    /// <param name="value">The value to be hashed.</param>
    public byte[] GetMd5HashBinary(byte[] value)
    {
        return _mD5CryptoServiceProvider.ComputeHash(value);
    }

    /// <param name="text">The text to be hashed.</param>
    public Guid GetMd5HashGuid(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            var byteArray = GetMd5HashBinary(text);
            // The 16-byte digest fills the Guid exactly. Guid's constructor reads its first three
            // groups little-endian, so the Guid's string form differs from the hex that GetMd5Hash
            // returns for the same text.
            if (byteArray != null)
                return new Guid(byteArray);
        }

        return Guid.Empty;
    }

    /// <param name="value">The value to be hashed.</param>
    public string GetMdHash(byte[] value)
    {
        if (value == null)
            throw new ArgumentNullException(nameof(value));

        var md5Hash = GetMd5HashBinary(value);
        var hashString = HashToString(md5Hash);

        return hashString;
    }

    /// <param name="text">The text to be hashed.</param>
    public byte[] GetMd5HashBinary(string text)
    {
        // Empty input returns a zero-length array rather than a 16-byte digest.
        if (string.IsNullOrEmpty(text))
            return new byte[0];

        var encoder = new UTF8Encoding(false); //No BOM
        var textAsBytes = encoder.GetBytes(text);

        var md5Hash = GetMd5HashBinary(textAsBytes);

        return md5Hash;
    }

    /// <param name="fileName">The file name to compute the MD5 hash from.</param>
    public string GetMd5HashOfFile(string fileName)
    {
        byte[] md5Hash;

        using (var fileStream = File.OpenRead(fileName))
        {
            // ComputeHash reads the stream to its end, and the using block closes the file
            // afterwards. A missing file throws from File.OpenRead.
            md5Hash = _mD5CryptoServiceProvider.ComputeHash(fileStream);
        }

        var hashString = HashToString(md5Hash);

        return hashString;
    }

    private static string HashToString(byte[] md5Hash)
    {
        var stringBuilder = new StringBuilder();
        foreach (var hashByte in md5Hash ?? new byte[0])
        {
            // Each byte becomes two lowercase hex digits, e.g. 10 gives "0a", so a 16-byte digest
            // yields 32 characters; a null array yields an empty string.
            stringBuilder.Append(hashByte.ToString("x2"));
        }

        return stringBuilder.ToString();
    }
}
