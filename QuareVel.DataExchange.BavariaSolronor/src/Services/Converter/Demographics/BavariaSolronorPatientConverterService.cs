/*
 * Assembles the exported patient record from three injected converters for demographic data,
 * additional data and risk factors. The demographic conversion must run first, because the
 * risk-indicator result then overwrites RiskFactorsPresence on the record it produced.
 */
using System;
using System.Linq;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.Dto.DataExchange;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

internal class BavariaSolronorPatientConverterService : IConvertBavariaSolronorPatientService
{
    private readonly IConvertDemographicDataTypeService _bavariaSolronorDemographicDataConverterService;
    private readonly IConvertBavariaSolronorAdditionalDataService _additionalDemographicsDataConverterService;
    private readonly IConvertBavariaSolronorRiskIndicatorsService _bavariaSolronorRiskIndicatorConverterService;

    public BavariaSolronorPatientConverterService(
        IConvertDemographicDataTypeService bavariaSolronorDemographicDataConverterService,
        IConvertBavariaSolronorAdditionalDataService additionalDemographicsDataConverterService,
        IConvertBavariaSolronorRiskIndicatorsService bavariaSolronorRiskIndicatorConverterService)
    {
        _bavariaSolronorDemographicDataConverterService = bavariaSolronorDemographicDataConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorDemographicDataConverterService));
        _additionalDemographicsDataConverterService = additionalDemographicsDataConverterService ?? throw new ArgumentNullException(nameof(additionalDemographicsDataConverterService));
        _bavariaSolronorRiskIndicatorConverterService = bavariaSolronorRiskIndicatorConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorRiskIndicatorConverterService));
    }

    /// <summary>
    /// Only the input and its Patient are checked here. An empty Patient Id is rejected by the
    /// shown demographic converter, which runs first, and nameof(patient.Patient) yields just
    /// "Patient" as the parameter name.
    /// </summary>
    public MedicalRecordsPatientTestRecordPatient Convert(DtoExportPatientData patient)
    {
        if (patient == null)
        {
            throw new ArgumentNullException(nameof(patient));
        }

        if (patient.Patient == null)
        {
            throw new ArgumentNullException(nameof(patient.Patient));
        }

        var bavariaSolronorPatient = new MedicalRecordsPatientTestRecordPatient();

        var demographicDataType = _bavariaSolronorDemographicDataConverterService.Convert(patient);
        bavariaSolronorPatient.DemographicData = demographicDataType;

        bavariaSolronorPatient.AdditionalData = _additionalDemographicsDataConverterService.Convert(patient);

        // With no usable indicators, the shown risk converter returns null and Unknown, so
        // RiskFactors stays null rather than becoming an empty array.
        var (riskFactors, riskFactorsPresence) = _bavariaSolronorRiskIndicatorConverterService.Convert(patient.PatientRiskIndicators);
        // An array result is reused as it is, any other sequence is copied once with ToArray, and
        // null passes through as null.
        bavariaSolronorPatient.RiskFactors = riskFactors as MedicalRecordsPatientTestRecordPatientRiskFactor[] ?? riskFactors?.ToArray();
        // Requires DemographicData to be non-null; a converter returning null would make this
        // assignment throw NullReferenceException.
        bavariaSolronorPatient.DemographicData.RiskFactorsPresence = riskFactorsPresence;

        return bavariaSolronorPatient;
    }
}
