/*
 * Translates a nullable risk indicator answer into the export's risk factor value: No becomes
 * False, Yes becomes True, Unknown stays Unknown, and null becomes Empty.
 */
using System;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;

using QuareVel.DataExchange.BavariaSolronor.Model;

using RiskIndicatorValueType = QuareVel.RiskIndicatorManagement.Model.RiskIndicatorValueType;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

/// <summary>
/// Converts a <see cref="RiskIndicatorValueType"/> to a specific bavaria solronor <see cref="RiskFactorValueType"/> value.
/// </summary>
internal class BavariaSolronorRiskIndicatorValueConverterService : IConvertBavariaSolronorRiskIndicatorValueService
{
    #region IConvertBavariaSolronorRiskIndicatorValueService methods

    /// <inheritdoc />
    public RiskFactorValueType Convert(RiskIndicatorValueType? value)
    {
        if (value is null)
        {
            return RiskFactorValueType.Empty;
        }

        switch (value)
        {
            case RiskIndicatorValueType.No:
                return RiskFactorValueType.False;

            case RiskIndicatorValueType.Yes:
                return RiskFactorValueType.True;

            case RiskIndicatorValueType.Unknown:
                return RiskFactorValueType.Unknown;
        }

        // Reached for any enum value the switch does not list, such as another member or an
        // undefined number cast to the enum, so it also yields Empty instead of throwing.
        return RiskFactorValueType.Empty;
    }
    #endregion
}
