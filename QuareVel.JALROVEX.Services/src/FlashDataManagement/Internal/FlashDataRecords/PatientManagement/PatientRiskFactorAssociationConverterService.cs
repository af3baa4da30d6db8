namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

using System;
using System.Collections.Generic;

using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Model.FlashDataRecords.RiskIndicatorManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using Hashing.Md5.Contracts.Services;
using RiskIndicatorManagement.Model;

/// <summary>
/// Represents the patient risk factor association converter service.
/// </summary>
internal class PatientRiskFactorAssociationConverterService : IConvertPatientRiskFactorAssociationService
{
    /// <summary>
    /// Used to derive a stable association id from patient and risk indicator ids.
    /// </summary>
    private readonly IProvideMd5HashComputationService _md5HashService;

    /// <summary>
    /// Initializes a new instance of the PatientRiskFactorAssociationConverterService class.
    /// </summary>
    /// <param name="md5HashService">The md5 hash provider service.</param>
    public PatientRiskFactorAssociationConverterService(IProvideMd5HashComputationService md5HashService)
    {
        _md5HashService = md5HashService ?? throw new ArgumentNullException(nameof(md5HashService));
    }

    /// <summary>
    /// Converts the patient risk factor association to device model.
    /// </summary>
    /// <param name="patientRiskFactorAssociationList">The patient risk factor association collection.</param>
    /// <returns>The risk indicator association collection.</returns>
    public IEnumerable<RiskIndicatorAssociationFlashRecord> Convert(IEnumerable<PatientRiskIndicator> patientRiskFactorAssociationList)
    {
        // Entries with an empty risk indicator id are skipped, so the output can be shorter than
        // the input; a null entry throws.
        if (patientRiskFactorAssociationList == null)
        {
            throw new ArgumentNullException(nameof(patientRiskFactorAssociationList));
        }

        List<RiskIndicatorAssociationFlashRecord> riskIndicatorAssociationFlashRecords = [];
        foreach (PatientRiskIndicator patientRiskFactor in patientRiskFactorAssociationList)
        {
            RiskIndicatorAssociationFlashRecord riskIndicatorAssociationFlashRecord = Convert(patientRiskFactor);
            if (riskIndicatorAssociationFlashRecord != null)
            {
                riskIndicatorAssociationFlashRecords.Add(riskIndicatorAssociationFlashRecord);
            }
        }

        return riskIndicatorAssociationFlashRecords;
    }

    /// <summary>
    /// Converts the device patient risk factor association to PUMA model.
    /// </summary>
    /// <param name="devicePatientRiskFactorAssociationList">The device patient risk factor association collection.</param>
    /// <returns>The patient risk factor association collection.</returns>
    public IEnumerable<PatientRiskIndicator> Convert(IEnumerable<RiskIndicatorAssociationFlashRecord> devicePatientRiskFactorAssociationList)
    {
        // Same filtering as the other direction: empty risk indicator ids are dropped, null
        // entries throw.
        if (devicePatientRiskFactorAssociationList == null)
        {
            throw new ArgumentNullException(nameof(devicePatientRiskFactorAssociationList));
        }

        List<PatientRiskIndicator> patientRiskIndicators = [];
        foreach (RiskIndicatorAssociationFlashRecord patientRiskIndicatorFlashRecord in devicePatientRiskFactorAssociationList)
        {
            PatientRiskIndicator patientRiskIndicator = Convert(patientRiskIndicatorFlashRecord);
            if (patientRiskIndicator != null)
            {
                patientRiskIndicators.Add(patientRiskIndicator);
            }
        }

        return patientRiskIndicators;
    }

    /// <summary>
    /// Converts the patient risk factor association to device model.
    /// </summary>
    /// <param name="patientRiskFactor">The patient risk factor.</param>
    /// <returns>The risk indicator association.</returns>
    private RiskIndicatorAssociationFlashRecord Convert(PatientRiskIndicator patientRiskFactor)
    {
        if (patientRiskFactor == null)
        {
            throw new ArgumentNullException(nameof(patientRiskFactor));
        }

        // An association without a risk indicator has no device counterpart and is skipped rather
        // than rejected.
        if (patientRiskFactor.RiskIndicatorId == Guid.Empty)
        {
            return null;
        }

        RiskIndicatorAssociationFlashRecord patientRiskFactorAssociationFlashRecord = new()
        {
                PrimaryRecordId = _md5HashService.GetMd5HashGuid($"{patientRiskFactor.PatientId}{patientRiskFactor.RiskIndicatorId}"),
                ReferenceId = patientRiskFactor.PatientId,
                RiskIndicatorId = patientRiskFactor.RiskIndicatorId,
                RiskIndicatorValue = patientRiskFactor.RiskIndicatorValue,
                CreationDate = patientRiskFactor.Created
        };

        return patientRiskFactorAssociationFlashRecord;
    }

    /// <summary>
    /// Converts the device patient risk factor association to PUMA model.
    /// </summary>
    /// <param name="patientRiskFactorAssociationFlashRecord">The device patient risk factor association.</param>
    /// <returns>The patient risk factor association.</returns>
    private PatientRiskIndicator Convert(RiskIndicatorAssociationFlashRecord patientRiskFactorAssociationFlashRecord)
    {
        if (patientRiskFactorAssociationFlashRecord == null)
        {
            throw new ArgumentNullException(nameof(patientRiskFactorAssociationFlashRecord));
        }

        if (patientRiskFactorAssociationFlashRecord.RiskIndicatorId == Guid.Empty)
        {
            return null;
        }

        PatientRiskIndicator patientRiskFactor = new();

        // Without a ReferenceId the PatientId keeps its default, so the caller must assign the
        // patient before the association is usable.
        if (patientRiskFactorAssociationFlashRecord.ReferenceId.HasValue)
        {
            patientRiskFactor.PatientId = patientRiskFactorAssociationFlashRecord.ReferenceId.Value;
        }

        // CreationDate and PrimaryRecordId are not carried back; Created keeps whatever the
        // model's default is.
        patientRiskFactor.RiskIndicatorId = patientRiskFactorAssociationFlashRecord.RiskIndicatorId;
        patientRiskFactor.RiskIndicatorValue = patientRiskFactorAssociationFlashRecord.RiskIndicatorValue;

        return patientRiskFactor;
    }
}
