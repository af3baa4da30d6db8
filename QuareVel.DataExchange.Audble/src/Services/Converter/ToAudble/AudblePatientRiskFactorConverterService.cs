/*
 * Converts a patient's risk indicator into an Audble risk-factor name/value pair. The Audble id
 * and value come from a fixed three-entry table keyed by the indicator value, and the name comes
 * from the caller's translation dictionary keyed by the indicator id. Null arguments throw, while
 * unconvertible input returns (false, null).
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataExchange.Audble.Services.Converter.ToAudble;

/// <summary>
/// Service to convert a 
/// <see cref="PatientRiskIndicator"/>
/// </summary>
internal class AudblePatientRiskFactorConverterService : IConvertToAudblePatientRiskFactorService
{
    /// <summary>
    /// Translating the risk indicator types to the corresponding audble types
    /// </summary>
    private readonly Dictionary<RiskIndicatorValueType, (RiskFactorValueId riskId, RiskFactorValueValue riskValue)> _pathToAudbleMap = new()
    {
        { RiskIndicatorValueType.Unknown, (RiskFactorValueId.Item411, RiskFactorValueValue.Unknown) },
        { RiskIndicatorValueType.No, (RiskFactorValueId.Item412, RiskFactorValueValue.False) },
        { RiskIndicatorValueType.Yes, (RiskFactorValueId.Item413, RiskFactorValueValue.True) },
    };

    /// <inheritdoc />
    public (bool, MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair?) TryConvert(
        PatientRiskIndicator patientRisk,
        IReadOnlyDictionary<Guid, string> allRiskIndicatorTranslations
    )
    {
        if (patientRisk == null)
        {
            throw new ArgumentNullException(nameof(patientRisk));
        }

        if (allRiskIndicatorTranslations == null)
        {
            throw new ArgumentNullException(nameof(allRiskIndicatorTranslations));
        }

        // A pair is built only when the indicator id has a translation, the value is set, and that
        // value is in the table. For example, a Yes indicator whose id has no translation returns
        // (false, null).
        if (!allRiskIndicatorTranslations.ContainsKey(patientRisk.RiskIndicatorId)
            || !patientRisk.EPatientRiskIndicatorValue.HasValue
            || !_pathToAudbleMap.ContainsKey(patientRisk.EPatientRiskIndicatorValue.Value))
        {
            return (false, null);
        }

        (RiskFactorValueId riskId, RiskFactorValueValue riskValue) = _pathToAudbleMap[patientRisk.EPatientRiskIndicatorValue.Value];

        // For example, No maps to id Item412 with value False.
        var riskFactorDto = new RiskFactorValueType()
        {
            id = riskId,
            Value = riskValue,
        };

        // The translation lookup was checked above, so this indexer cannot throw a missing-key
        // exception.
        var valuePair = new MedicalRecordsPatientTestRecordPatientDataRiskFactorValuePair()
        {
            name = allRiskIndicatorTranslations[patientRisk.RiskIndicatorId],
            value = riskFactorDto,
        };

        return (true, valuePair);
    }
}
