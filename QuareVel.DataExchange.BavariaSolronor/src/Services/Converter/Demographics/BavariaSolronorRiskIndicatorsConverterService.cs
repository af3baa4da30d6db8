/*
 * Turns a patient's risk indicators into export risk factors and one overall presence value. Each
 * indicator's id is mapped to a factor name and its value to a factor value through two injected
 * converters. Null indicators and ids without a mapping are skipped. The presence value is derived
 * from the collected factor values, and when no factors remain the result is null with Unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

internal class BavariaSolronorRiskIndicatorsConverterService : IConvertBavariaSolronorRiskIndicatorsService
{
    private readonly IConvertBavariaSolronorRiskIndicatorTypeService _bavariaSolronorRiskIndicatorTypeConverterService;

    private readonly IConvertBavariaSolronorRiskIndicatorValueService _bavariaSolronorRiskIndicatorValueConverterService;

    public BavariaSolronorRiskIndicatorsConverterService(
        IConvertBavariaSolronorRiskIndicatorTypeService bavariaSolronorRiskIndicatorTypeConverterService,
        IConvertBavariaSolronorRiskIndicatorValueService bavariaSolronorRiskIndicatorValueConverterService)
    {
        _bavariaSolronorRiskIndicatorTypeConverterService = bavariaSolronorRiskIndicatorTypeConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorRiskIndicatorTypeConverterService));
        _bavariaSolronorRiskIndicatorValueConverterService = bavariaSolronorRiskIndicatorValueConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorRiskIndicatorValueConverterService));
    }

    public (IEnumerable<MedicalRecordsPatientTestRecordPatientRiskFactor>, RiskFactorsPresenceValueType) Convert(
        IEnumerable<PatientRiskIndicator> patientRiskIndicators)
    {
        // Materialises the input once so the emptiness check and the loop do not enumerate it
        // twice; an existing array is used without copying.
        var riskIndicators = patientRiskIndicators as PatientRiskIndicator[] ?? patientRiskIndicators?.ToArray();

        if (riskIndicators == null || !riskIndicators.Any())
        {
            return (null, RiskFactorsPresenceValueType.Unknown);
        }

        // Keyed by factor name, so two indicators mapping to the same name make Add throw
        // ArgumentException instead of one replacing the other.
        var bavariaSolronorRiskIndicators = new Dictionary<RiskFactorNameType, RiskFactorValueType>();

        foreach (var riskIndicator in riskIndicators)
        {
            if(riskIndicator == null)
                continue;

            var bavariaSolronorRiskFactorType = _bavariaSolronorRiskIndicatorTypeConverterService.Convert(riskIndicator.RiskIndicatorId);
            if (!bavariaSolronorRiskFactorType.HasValue)
                continue;

            var bavariaSolronorRiskFactorValue = _bavariaSolronorRiskIndicatorValueConverterService.Convert(riskIndicator.EPatientRiskIndicatorValue);

            bavariaSolronorRiskIndicators.Add(bavariaSolronorRiskFactorType.Value, bavariaSolronorRiskFactorValue);
        }

        // Reached when every indicator was null or unmapped; the result is null rather than an
        // empty array.
        if (!bavariaSolronorRiskIndicators.Any())
        {
            return (null, RiskFactorsPresenceValueType.Unknown);
        }

        var bavariaSolronorRiskFactors = bavariaSolronorRiskIndicators.Select(x => new MedicalRecordsPatientTestRecordPatientRiskFactor
        {
            RiskFactorName = x.Key,
            RiskFactorValue = x.Value,
        }).ToArray();

        // True outranks Unknown, which outranks False. [False, True] gives Yes, [False, Unknown]
        // gives Unknown, and [False, False] gives No. If none of the three values is present, the
        // result falls through to Unknown.
        var riskFactorsPresence = bavariaSolronorRiskFactors.Any(r => r?.RiskFactorValue == RiskFactorValueType.True)
            ? RiskFactorsPresenceValueType.Yes
            : bavariaSolronorRiskFactors.Any(r => r?.RiskFactorValue == RiskFactorValueType.Unknown)
                ? RiskFactorsPresenceValueType.Unknown
                : bavariaSolronorRiskFactors.Any(r => r?.RiskFactorValue == RiskFactorValueType.False)
                    ? RiskFactorsPresenceValueType.No
                    : RiskFactorsPresenceValueType.Unknown;

        return (bavariaSolronorRiskFactors, riskFactorsPresence);
    }
}
