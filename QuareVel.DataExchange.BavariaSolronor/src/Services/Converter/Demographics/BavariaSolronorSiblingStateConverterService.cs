/*
 * Turns a birth order code into a multiple-birth flag and a sibling number string. Empty or
 * whitespace input, or "S", means a single birth with no number. Any other code sets the flag to
 * Yes, and the number comes from a letter A to H or a digit 1 to 9; otherwise it stays empty.
 */
using System;
using System.Collections.Generic;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;

using QuareVel.DataExchange.BavariaSolronor.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

/// <summary>
/// Converts a birth order to a bavaria solronor multiple birth indicator and sibling number.
/// </summary>
internal class BavariaSolronorSiblingStateConverterService : IConvertBavariaSolronorSiblingStateService
{
    #region Class variables

    private readonly string _singleBirthIdentifier = "S";
    /// <summary>
    /// Keys are matched case-sensitively, which is why the input is upper-cased first, so "b"
    /// becomes "B" and maps to 2.
    /// </summary>
    private readonly Dictionary<string, int> _alphanumericMapping = new()
    {
        { "A", 1 },
        { "B", 2 },
        { "C", 3 },
        { "D", 4 },
        { "E", 5 },
        { "F", 6 },
        { "G", 7 },
        { "H", 8 },
    };

    #endregion

    #region IConvertBavariaSolronorSiblingStateService methods

    /// <inheritdoc/>
    public (YesNoType, string) Convert(string? birthOrder)
    {
        var multipleBirthIndicator  = YesNoType.No;
        var birthIndicator = string.Empty;

        var upperCaseBirthOrder = birthOrder?.ToUpper();

        if (!string.IsNullOrWhiteSpace(upperCaseBirthOrder) && string.Compare(upperCaseBirthOrder, _singleBirthIdentifier, StringComparison.OrdinalIgnoreCase) != 0)
        {
            multipleBirthIndicator = YesNoType.Yes;

            if (_alphanumericMapping.TryGetValue(upperCaseBirthOrder, out var value))
            {
                birthIndicator = $"{value}";

                return (multipleBirthIndicator, birthIndicator);
            }

            // Reached for codes that are not letters A to H. "3" gives (Yes, "3"), while "12" or
            // "I" give (Yes, "") because only 1 to 9 pass.
            if (int.TryParse(birthOrder, out var parsedValue) && parsedValue > 0 && parsedValue < 10)
            {
                birthIndicator = $"{parsedValue}";
            }
        }

        return (multipleBirthIndicator, birthIndicator);
    }
    #endregion
}
