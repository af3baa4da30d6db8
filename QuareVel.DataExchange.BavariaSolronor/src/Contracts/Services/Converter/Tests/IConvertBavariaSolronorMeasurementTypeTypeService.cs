/*
 * Maps an optional audiology test type to MeasurementTypeType; the result is non-nullable, so a
 * null input still gets a value.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests
{
    using global::QuareVel.AudiologyTestManagement.Model.Enums;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorMeasurementTypeTypeService
    {
        MeasurementTypeType Convert(TestType? cybeVoType);
    }
}
