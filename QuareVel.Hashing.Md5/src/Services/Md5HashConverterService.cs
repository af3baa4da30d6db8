/*
 * Converts between a 16-byte MD5 digest and its 32-character hex text, rejecting any other length
 * in both directions. Parsing accepts either letter case, while formatting always emits lowercase.
 */
using System;
using System.Globalization;
using System.Text;
using QuareVel.Hashing.Md5.Contracts.Services;

namespace QuareVel.Hashing.Md5.Services;

/// <summary>
/// Implements <see cref="IProvideMd5HashConverterService"/>.
/// </summary>
internal class Md5HashConverterService : IProvideMd5HashConverterService
{
    /// <inheritdoc cref="IProvideMd5HashConverterService.ConvertFromHex"/>
    public byte[] ConvertFromHex(string md5Hash)
    {
        if (string.IsNullOrWhiteSpace(md5Hash))
            throw new ArgumentNullException(nameof(md5Hash));

        // Only input of exactly 32 characters passes; blank input has already been rejected above.
        if (md5Hash.Length != 32)
            throw new ArgumentOutOfRangeException(nameof(md5Hash));

        var numberChars = md5Hash.Length;
        var bytes = new byte[numberChars / 2];

        for (var i = 0; i < bytes.Length; i++)
        {
            var substring = md5Hash.Substring(i * 2, 2);
            // Each two-character slice is parsed as hex, e.g. "0A" or "0a" gives 10; a non-hex
            // pair makes byte.Parse throw FormatException.
            bytes[i] = byte.Parse(substring, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        return bytes;
    }

    /// <inheritdoc cref="IProvideMd5HashConverterService.ConvertToHex"/>
    public string ConvertToHex(byte[] md5Hash)
    {
        if (md5Hash == null)
            throw new ArgumentNullException(nameof(md5Hash));

        if (md5Hash.Length != 16)
            throw new ArgumentOutOfRangeException(nameof(md5Hash));

        var stringBuilder = new StringBuilder();

        foreach (var b in md5Hash)
        {
            // Zero-padded lowercase, so hex parsed from uppercase input comes back lowercase.
            stringBuilder.Append($"{b:x2}");
        }

        return stringBuilder.ToString();
    }
}
