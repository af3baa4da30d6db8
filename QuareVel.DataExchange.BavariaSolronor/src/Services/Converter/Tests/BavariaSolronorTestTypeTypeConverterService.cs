/*
 * Turns an optional test type into an export measurement type by looking it up in a fixed table of
 * three entries. A null test type gives UNKNOWN, and so does any type outside the table.
 */
using System;
using System.Collections.Generic;

using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Tests;
using QuareVel.DataExchange.BavariaSolronor.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Tests;

/// <summary>
/// Maps a test type onto its measurement kind; the export does not keep the side.
/// </summary>
internal class BavariaSolronorTestTypeTypeConverterService : IConvertBavariaSolronorMeasurementTypeTypeService
{
    /// <summary>
    /// AbrScreening, TeoaeScreening and DPOAE are the only entries.
    /// </summary>
    private readonly Dictionary<TestType, MeasurementTypeType> _pathToBavariaSolronorMap = new ()
    {
        { TestType.AbrScreening, MeasurementTypeType.ABR },
        { TestType.TeoaeScreening, MeasurementTypeType.TEOAE },
        { TestType.DPOAE, MeasurementTypeType.DPOAE },
    };

    /// <summary>
    /// For example, TeoaeScreening gives TEOAE, and null gives UNKNOWN.
    /// </summary>
    public MeasurementTypeType Convert(TestType? cybeVoType)
    {
        var bavariaSolronorTestType = MeasurementTypeType.UNKNOWN;

        // The table's key type is not nullable, so the value is unwrapped only after HasValue is
        // checked.
        if (cybeVoType.HasValue && _pathToBavariaSolronorMap.TryGetValue(cybeVoType.Value, out var valueTestType))
        {
            return valueTestType;
        }

        return bavariaSolronorTestType;
    }
}
