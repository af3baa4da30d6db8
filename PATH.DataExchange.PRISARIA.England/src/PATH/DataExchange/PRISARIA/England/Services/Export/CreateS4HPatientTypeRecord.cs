/*
 * Turns one local export candidate into the PatientType of an S4H test result. The risk indicator
 * codes are loaded once, on the first Create call, and reused for the life of the instance. Each
 * candidate's Yes or No risk answers are translated through that map. Values the candidate lacks
 * are set to null or default, which the PatientType's ShouldSerialize methods keep out of the XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using PatientType = QuareVel.DataExchange.PRISARIA.England.PatientType;

namespace PATH.DataExchange.PRISARIA.England.Services.Export;

/// <summary>
/// Builds the S4H patient record of a local export candidate: NHS number from the patient record
/// number, hospital number, names, date of birth, consent, NICU status and the risk factors that
/// are answered Yes or No, each under the code the S4H sync gave the risk indicator.
/// </summary>
internal class CreateS4HPatientTypeRecord : ICreateS4HPatientTypeRecord
{
    /// <summary>
    /// Built lazily, so the risk indicator list is read on first use, not at construction. Codes
    /// changed afterwards are not seen by this instance.
    /// </summary>
    private readonly Lazy<Dictionary<Guid, string>> _riskCodes;

    public CreateS4HPatientTypeRecord(ILoadRiskIndicatorListService loadRiskIndicatorListService)
    {
        if (loadRiskIndicatorListService == null)
            throw new ArgumentNullException(nameof(loadRiskIndicatorListService));

        // Entries without an indicator or with a blank code are skipped. Grouping by id keeps the
        // first code of a repeated id, so ToDictionary cannot fail on duplicate keys.
        _riskCodes = new Lazy<Dictionary<Guid, string>>(() => loadRiskIndicatorListService.Load(false)
            .Select(r => r?.RiskIndicator)
            .Where(r => r != null && !string.IsNullOrWhiteSpace(r.Code))
            .GroupBy(r => r.Id)
            .ToDictionary(g => g.Key, g => g.First().Code));
    }

    public PatientType Create(LocalExportPatientCandidate patientCandidate, IS4HDataExchangeContext dataExchangeContext)
    {
        if (patientCandidate == null)
            throw new ArgumentNullException(nameof(patientCandidate));

        // Answers whose indicator has no code are dropped rather than failing at the indexer. For
        // example, three answers, one of them for an uncoded indicator, give two RiskFactor
        // entries.
        var riskFactors = patientCandidate.ActiveRiskIndicatorsWithValueYesOrNo
            .Where(r => r.RiskValue is RiskIndicatorValueType.Yes or RiskIndicatorValueType.No && _riskCodes.Value.ContainsKey(r.RiskId))
            .Select(r => new PatientRiskFactorType
            {
                RiskFactorId = _riskCodes.Value[r.RiskId],
                Value = r.RiskValue == RiskIndicatorValueType.Yes ? YesNoType.Yes : YesNoType.No
            })
            .ToArray();

        // A missing birth date becomes DateTime's default, other consent or NICU states become
        // null, and an empty risk list becomes null. Each of these is then left out of the XML
        // instead of being written empty.
        return new PatientType
        {
            NHSNumber = patientCandidate.PatientRecordNumber,
            HospitalNumber = patientCandidate.HospitalId,
            Surname = patientCandidate.Surname,
            Forename = patientCandidate.Forename,
            DateOfBirth = patientCandidate.DateOfBirth ?? default,
            Consent = patientCandidate.EConsentStatus switch
            {
                ConsentStatus.Full => ConsentType.Full,
                ConsentStatus.Screening => ConsentType.Screening,
                _ => null
            },
            NICU = patientCandidate.ENicuStatus switch
            {
                NicuStatus.Yes => YesNoType.Yes,
                NicuStatus.No => YesNoType.No,
                _ => null
            },
            RiskFactors = riskFactors.Length > 0 ? riskFactors : null
        };
    }
}
