/*
 * Maps an optional test object value from the audiology test model to the export's EarType.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests
{
    using global::QuareVel.AudiologyTestManagement.Model.Enums;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorEarTypeService
    {
        EarType Convert(TestObject? cybeVoObject);
    }
}
