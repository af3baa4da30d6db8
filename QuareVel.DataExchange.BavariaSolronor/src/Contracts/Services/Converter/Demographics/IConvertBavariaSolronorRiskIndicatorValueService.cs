/*
 * Maps an optional risk indicator value to RiskFactorValueType; the result is non-nullable, so
 * even a null input yields an enum value.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.RiskIndicatorManagement.Model;

    internal interface IConvertBavariaSolronorRiskIndicatorValueService
    {
        public RiskFactorValueType Convert(RiskIndicatorValueType? value);
    }
}
