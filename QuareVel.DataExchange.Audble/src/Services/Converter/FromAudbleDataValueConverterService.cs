/*
 * Cleans text and date values read from Audble data. String cleaning collapses each run of control
 * characters (codes 0–31 and 255) and spaces into a single space, drops leading ones and trims the
 * result. An optional flag makes the first NUL end the string. Dates equal to DateTime.MinValue
 * become null.
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.FromAudble;
using System;
using System.Linq;
using System.Text;

namespace QuareVel.DataExchange.Audble.Services.Converter;

public class FromAudbleDataValueConverterService : IConvertFromAudbleDataValueService
{
    private readonly char[] _controlChars = ['\0', (char)1, (char)2, (char)3, (char)4, (char)5, (char)6, (char)7, (char)8, (char)9, (char)10, (char)11, (char)12, (char)13,
                                              (char)14, (char)15, (char)16, (char)17, (char)18, (char)19, (char)20, (char)21, (char)22, (char)23, (char)24, (char)25, (char)26,
                                              (char)27, (char)28, (char)29, (char)30, (char)31, (char)255];

    private const char StringTerminator = '\0';
    private const char Space            = ' ';

    public string GetValue(string value, bool ignoreNullTermination = true)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            // Null or whitespace input gives null, not an empty string. A string of only NULs is
            // not whitespace, so it passes this check and returns "".
            return null;
        }

        var cleanedValue = new StringBuilder();

        // True means nothing has been kept yet or the last kept character was a separator, so
        // further separators are skipped. For example, "\0AB\t\t C" becomes "AB C".
        var addSpace = true;

        foreach (var charValue in value.ToCharArray())
        {
            var currentChar = charValue;

            // With ignoreNullTermination false, "AB\0CD" returns "AB". With the default true, the
            // NUL is treated as a separator and the result is "AB CD".
            if (currentChar == StringTerminator && !ignoreNullTermination)
            {
                break;
            }

            if (_controlChars.Contains(currentChar) || currentChar == Space)
            {
                if (addSpace)
                {
                    continue;
                }

                addSpace    = true;
                currentChar = Space;
            }
            else
            {
                addSpace = false;
            }

            cleanedValue.Append(currentChar);
        }

        return cleanedValue.ToString().Trim();
    }

    public DateTime? GetValue(DateTime value)
    {
        // MinValue is treated as an absent date, so callers receive null instead.
        if (value == DateTime.MinValue)
        {
            return null;
        }

        return value;
    }
}
