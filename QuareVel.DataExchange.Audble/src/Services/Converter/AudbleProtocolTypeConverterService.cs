/*
 * Translates a nullable test type from the test-management model into an Audble protocol id and
 * value pair, and returns a success flag alongside it. The result object starts as the
 * Item255/UNKNOWN pair and is overwritten only when the dictionary holds the given type. Callers
 * therefore always get a populated object and must read the flag to tell a real mapping from the
 * fallback.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
internal class AudbleProtocolTypeConverterService : IConvertAudbleProtocolTypeService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    /// <summary>
    /// AbrDiagnostic and TeoaeDiagnostic both become DIAGNOSTIC. A test type that is missing here falls through to the UNKNOWN result.
    /// </summary>
    private readonly Dictionary<TestType, (ProtocolId, ProtocolValue)> _pathToAudble = new()
                                                                                       {
                                                                                           { TestType.AbrScreening, (ProtocolId.Item250, ProtocolValue.ABR) },
                                                                                           { TestType.AbrDiagnostic, (ProtocolId.Item253, ProtocolValue.DIAGNOSTIC) },
                                                                                           { TestType.DpoaeScreening, (ProtocolId.Item251, ProtocolValue.DPOAE) },
                                                                                           { TestType.DpoaeDiagnostic, (ProtocolId.Item254, ProtocolValue.DPOAE_DIAGNOSTIC) },
                                                                                           { TestType.TeoaeScreening, (ProtocolId.Item252, ProtocolValue.TEOAE) },
                                                                                           { TestType.TeoaeDiagnostic, (ProtocolId.Item253, ProtocolValue.DIAGNOSTIC) }
                                                                                       };

    /// <summary>
    /// A null or unmapped input returns false with Item255/UNKNOWN. For example,
    /// TestType.AbrScreening returns true with Item250/ABR.
    /// </summary>
    public (bool, ProtocolType) Convert(TestType? cybeVoType)
    {
        var audbleProtocolType = new ProtocolType
                                 {
                                     id    = ProtocolId.Item255,
                                     Value = ProtocolValue.UNKNOWN
                                 };

        // HasValue is tested first because reading Value on a null TestType? throws. ContainsKey
        // keeps the indexer lookups below from throwing KeyNotFoundException.
        if (!cybeVoType.HasValue || !_pathToAudble.ContainsKey(cybeVoType.Value))
        {
            return (false, audbleProtocolType);
        }

        // Item1 of the stored tuple is the protocol id and Item2 is the protocol value. Both are
        // copied onto the default object rather than building a new one.
        audbleProtocolType.id    = _pathToAudble[cybeVoType.Value].Item1;
        audbleProtocolType.Value = _pathToAudble[cybeVoType.Value].Item2;

        return (true, audbleProtocolType);
    }
}
