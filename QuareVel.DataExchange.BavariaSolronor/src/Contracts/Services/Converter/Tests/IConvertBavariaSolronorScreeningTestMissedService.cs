/*
 * Builds a single measurement for one ear and test group at an as-of date, with the unique test id
 * supplied by the caller.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests
{
    using System;
    using global::QuareVel.DataExchange.BavariaSolronor.Model;

    internal interface IConvertBavariaSolronorScreeningTestMissedService
    {
        MeasurementType ConvertToSingleTest(Guid singleUniqueTestId, Guid testGroupId, EarType earType, DateTime asOfDate);
    }
}
