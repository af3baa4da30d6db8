/*
 * Turns a birth-weight string into a whole number from 1 to 9999. Anything else gives an empty
 * string.
 */
using System;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

/// <inheritdoc/>
internal class BavariaSolronorBirthWeightConverterService : IConvertBavariaSolronorBirthWeightService
{
    /// <inheritdoc/>
    public string Convert(string weight)
    {
        var birthWeight = string.Empty;

        // int.TryParse rejects decimals and units, so "3.2" or "3200g" gives empty.
        if (!string.IsNullOrWhiteSpace(weight) && int.TryParse(weight, out var birthWeightInt))
        {
            // Zero, negative values and 10000 or more are dropped, e.g. "10000" gives empty.
            if (birthWeightInt > 0 && birthWeightInt < 10000)
            {
                // The number is written with no leading zeros or grouping, e.g. 3250 becomes
                // "3250".
                birthWeight = $"{birthWeightInt:###0}";
            }
        }

        return birthWeight;
    }
}
