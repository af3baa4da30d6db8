/*
 * Maps an optional audiology test result to EarResultType; the non-nullable return means a null
 * input still yields a value.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests
{
    using global::QuareVel.AudiologyTestManagement.Model.Enums;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorTestResultService
    {
        public EarResultType Convert(AudiologyTestResult? audiologyTestResult);
    }
}
