using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace QuareVel.JALROVEX.Model.Extensions.Extensions;

/// <summary>
/// Provides helper methods for strings.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Checks if the <paramref name="value"/> string is contained in the <paramref name="source"/> string one or multiple times.
    /// </summary>
    /// <param name="source">The source string.</param>
    /// <param name="value">The value to search for.</param>
    /// <param name="caseSensitive">True to perform a case sensativ search, otherwise false.</param>
    /// <returns>True if the <paramref name="value"/> string is contained in the <paramref name="source"/> string, otherwise false.</returns>
    public static bool Contains(this string source, string value, bool caseSensitive)
    {
        // A null source or null value both count as "not contained" instead of throwing.
        if (source is null)
        {
            return false;
        }

        if (value is null)
        {
            return false;
        }

        // The comparison uses the current culture, so results can differ between machines with
        // different culture settings.
        var index = source.IndexOf(value, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
        return index != -1;
    }

    /// <summary>
    /// Checks if any of the <paramref name="values"/> string are contained in the <paramref name="source"/> string one or multiple times.
    /// </summary>
    /// <param name="source">The source string.</param>
    /// <param name="values">The values to search for.</param>
    /// <param name="caseSensitive">True to perform a case sensativ search, otherwise false.</param>
    /// <returns>True if any of the <paramref name="values"/> string is contained in the <paramref name="source"/> string, otherwise false.</returns>
    public static bool Contains(this string source, string[] values, bool caseSensitive = false)
    {
        if (values is null)
        {
            return false;
        }

        // Every value is checked even after a match, because | does not short-circuit; a null
        // source gives false through the single-value overload.
        return values.Aggregate(false, (current, value) => current | source.Contains(value, caseSensitive));
    }

    /// <summary>
    /// Performs a match check between the <paramref name="searchFor"/> and the <paramref name="searchIn"/> array of strings.
    /// </summary>
    /// <param name="searchFor">The values to search for.</param>
    /// <param name="searchIn">The values to search in.</param>
    /// <returns>True if all values from <paramref name="searchFor"/> can be found inside one <paramref name="searchIn"/>, otherwise false.</returns>
    public static bool Match(this string[] searchFor, params string[] searchIn)
    {
        if (searchFor is null)
        {
            return false;
        }

        if (searchIn is null)
        {
            return false;
        }

        // An empty searchFor array returns true, since no pattern fails to match.
        foreach (var pattern in searchFor)
        {
            var containsInSearchIn = false;
            foreach (var value in searchIn)
            {
                // Matching here is always case-insensitive, whatever the caller's needs.
                if (value is not null && value.Contains(pattern, false))
                {
                    containsInSearchIn = true;
                    break;
                }
            }

            if (!containsInSearchIn)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Converts a the given string to a hexadecimal string representation.
    /// </summary>
    /// <param name="text">The string to convert.</param>
    /// <param name="useAscii">If true the string will be treated as ascii, otherwise as unicode.</param>
    /// <returns>The hexadecimal bytes of the <paramref name="text"/> separated by spaces, or an empty string if the <paramref name="text"/> is null or empty.</returns>
    public static string ToHex(this string text, bool useAscii)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        var sb = new StringBuilder();
        // ASCII encoding turns characters outside ASCII into '?' bytes; Unicode gives two
        // little-endian bytes per UTF-16 unit. Example: "A" becomes "41" with ASCII and "41 00"
        // with Unicode.
        var bytes = useAscii ? Encoding.ASCII.GetBytes(text) : Encoding.Unicode.GetBytes(text);
        if (bytes.Length > 0)
        {
            foreach (var value in bytes)
            {
                sb.AppendFormat("{0:x2} ", value);
            }

            // Drops the single trailing space left by the format string.
            sb.Remove(sb.Length - 1, 1);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Removes any duplicate white space characters from the <paramref name="text"/> string.
    /// </summary>
    /// <param name="text">The string to trim spaces.</param>
    /// <returns>A new string without duplicate whitespace characters.</returns>
    public static string TrimWhiteSpaces(this string text)
    {
        if (text is null || text.Length <= 1)
        {
            return text;
        }

        // A run of whitespace collapses to its first character, so a tab followed by spaces keeps
        // the tab. Example: "a  \t b" becomes "a b".
        var newText = Regex.Replace(text, @"(\s)\s+", @"$1");

        return newText;
    }

    /// <summary>
    /// Ensures that the <paramref name="source"/> string ends with the specified <paramref name="text"/> string.
    /// </summary>
    /// <param name="source">The text to check.</param>
    /// <param name="text">The string to be suffixed.</param>
    /// <returns>The string ending with the specified <paramref name="text"/> string.</returns>
    public static string AppendIfNotExist(this string source, string text)
    {
        if (text is null)
        {
            throw new ArgumentNullException(nameof(text));
        }

        // An empty source stays empty instead of becoming just the suffix, while a null source
        // becomes the suffix.
        if (source == string.Empty)
        {
            return source;
        }

        // EndsWith without a comparison argument is culture-sensitive.
        return source is null || !source.EndsWith(text) ? source + text : source;
    }
}
