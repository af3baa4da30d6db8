/*
 * String helpers for integer reformatting, invariant lowercasing and exact ordinal equality.
 */
#region Using Directives

using System.ComponentModel;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Extensions;

public static class StringExtensions
{
    public static string GetNumericStringContent(this string value, [Localizable(false)] string formatString)
    {
        // For example, "7" with "{0:D3}" gives "007". A non-integer value, a null value or an
        // empty format returns value unchanged.
        return int.TryParse(value, out var result) && !string.IsNullOrEmpty(formatString)
            ? string.Format(formatString, result)
            : value;
    }

    public static string GetNormalizedStringContent(this string value, [Localizable(false)] string formatString)
    {
        // Null ends as an empty string, because GetNormalized maps null to empty.
        return GetNumericStringContent(value, formatString).GetNormalized();
    }

    public static string GetNormalized(this string value)
    {
        return value?.ToLowerInvariant() ?? string.Empty;
    }

    public static bool HasValue(this string stringValue, string value)
    {
        // Two nulls compare as equal; null against any string gives false.
        return string.CompareOrdinal(stringValue, value) is 0;
    }
}
