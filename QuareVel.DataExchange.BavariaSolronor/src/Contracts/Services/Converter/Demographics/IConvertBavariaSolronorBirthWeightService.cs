/*
 * Turns an optional weight string, which may be null, into a non-nullable export string.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    internal interface IConvertBavariaSolronorBirthWeightService
    {
        public string Convert(string? weight);
    }
}
