/*
 * Builds the demographic record for one exported patient. It first checks the patient and its Id,
 * then copies fields from the patient, its contact, the caregiver contact and the two addresses,
 * passing each string through the injected data-value provider with a fixed length argument. The
 * tracking consent decides whether the personal fields are filled at all. The identifier, medical
 * record number and consent status are set in every case. Gender, consent status and
 * multiple-birth status come from three injected converters, and the risk-factor presence set here
 * is replaced afterwards by the patient converter.
 */
using System;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.Dto.DataExchange;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

internal class BavariaSolronorDemographicDataTypeConverterService : IConvertDemographicDataTypeService
{
    private const string Space = " ";

    /// <summary>
    /// Length arguments passed to the data-value provider; which constant goes with which target
    /// field is fixed inside Convert.
    /// </summary>
    private const int StringFieldLength8 = 8;
    private const int StringFieldLength10 = 10;
    private const int StringFieldLength13 = 13;
    private const int StringFieldLength30 = 30;
    private const int StringFieldLength40 = 40;
    private const int StringFieldLength50 = 50;

    private readonly IConvertBavariaSolronorGenderService _bavariaSolronorGenderConverterService;
    private readonly IConvertBavariaSolronorConsentStatusService _bavariaSolronorConsentStatusConverterService;
    private readonly IConvertBavariaSolronorSiblingStateService _bavariaSolronorSiblingStateConverterService;

    private readonly IProvideBavariaSolronorDataValueService _bavariaSolronorDataValueConverterService;

    /// <summary>
    /// Each dependency is required, so a null one throws ArgumentNullException naming that
    /// parameter when the object is built rather than failing later inside Convert.
    /// </summary>
    public BavariaSolronorDemographicDataTypeConverterService(
        IConvertBavariaSolronorGenderService bavariaSolronorGenderConverterService,
        IConvertBavariaSolronorConsentStatusService bavariaSolronorConsentStatusConverterService,
        IConvertBavariaSolronorSiblingStateService bavariaSolronorSiblingStateConverterService,
        IProvideBavariaSolronorDataValueService bavariaSolronorDataValueConverterService)
    {
        _bavariaSolronorGenderConverterService =
            bavariaSolronorGenderConverterService ?? throw new ArgumentNullException(nameof(bavariaSolronorGenderConverterService));
        _bavariaSolronorConsentStatusConverterService = bavariaSolronorConsentStatusConverterService ??
                                                   throw new ArgumentNullException(
                                                       nameof(bavariaSolronorConsentStatusConverterService));
        _bavariaSolronorSiblingStateConverterService = bavariaSolronorSiblingStateConverterService ?? throw new ArgumentNullException(
            nameof(bavariaSolronorSiblingStateConverterService));

        _bavariaSolronorDataValueConverterService = bavariaSolronorDataValueConverterService ??
                                               throw new ArgumentNullException(nameof(bavariaSolronorDataValueConverterService));
    }

    /// <summary>
    /// Only a null input, a null Patient or an empty Patient Id are rejected. A missing contact,
    /// caregiver or address is tolerated through null-conditional access and leaves the matching
    /// values null or as the providers return them.
    /// </summary>
    public DemographicDataType Convert(DtoExportPatientData exportPatient)
    {
        if (exportPatient == null)
        {
            throw new ArgumentNullException(nameof(exportPatient));
        }

        if (exportPatient.Patient == null)
        {
            // The single-string constructor treats the text as the parameter name, so the
            // exception reports "exportPatient.Patient"; the same holds for the out-of-range case
            // below.
            throw new ArgumentNullException($"{nameof(exportPatient)}.{nameof(exportPatient.Patient)}");
        }

        if (exportPatient.Patient.Id == Guid.Empty)
        {
            throw new ArgumentOutOfRangeException($"{nameof(exportPatient)}.{nameof(exportPatient.Patient)}.{nameof(exportPatient.Patient.Id)}");
        }

        // Interpolating a Guid uses its default format, the 36-character hyphen-separated form.
        var bavariaSolronorDemographicDataType = new DemographicDataType
        {
            Id = $"{exportPatient.Patient.Id}",
        };

        // The record number is set only when the text parses as an unsigned 64-bit integer, so
        // null, empty, non-numeric or out-of-range text leaves MedicalRecordNumber null. The
        // parsed value is zero-padded to 13 digits before it goes to the provider with length 8:
        // "4711" becomes "0000000004711", and "0042" becomes "0000000000042".
        if (ulong.TryParse(exportPatient.Patient.PatientRecordNumber, out var patientRecordNumber))
        {
            bavariaSolronorDemographicDataType.MedicalRecordNumber = _bavariaSolronorDataValueConverterService.GetMinNumericString(StringFieldLength8, $"{patientRecordNumber:0000000000000}");
        }

        // Only a null, Unknown or FullTracking tracking consent releases names, birth data, address, phone
        // and multiple-birth status. Any other value leaves all of these unset.
        if (exportPatient.Patient.TrackingConsent is null or TrackingConsentType.Unknown or TrackingConsentType.FullTracking)
        {
            bavariaSolronorDemographicDataType.FirstName = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength50, exportPatient.PatientContact?.Forename1);
            bavariaSolronorDemographicDataType.LastName = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength50, exportPatient.PatientContact?.Surname);
            bavariaSolronorDemographicDataType.Birthdate = exportPatient.PatientContact?.DateOfBirth;
            // Only the gender item of the returned pair is kept and the success flag is dropped.
            // With the shown gender converter, a missing or unmapped gender therefore becomes
            // Empty.
            bavariaSolronorDemographicDataType.Gender =
                _bavariaSolronorGenderConverterService.TryConvertToBavariaSolronor(exportPatient.PatientContact?.Gender).bavariaSolronorGender;
            bavariaSolronorDemographicDataType.Nationality = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength30, exportPatient.PatientContact?.Nationality);
            // The caregiver's first name and surname are passed together with a single space as
            // the separator argument; how blank parts are joined is left to the provider.
            bavariaSolronorDemographicDataType.LegalGuardianName = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength50, Space, exportPatient.CaregiverContact?.Forename1, exportPatient.CaregiverContact?.Surname);

            // The address is taken as one unit. If any of the patient's street, city or postal
            // code is non-blank, all three come from the patient address, even the blank ones. The
            // caregiver address is used only when the patient address is null or all three of its
            // fields are blank. If both are blank, Street, PostalCode and City stay unset.
            if (!string.IsNullOrWhiteSpace(exportPatient.PatientContactAddress?.Address1) ||
                !string.IsNullOrWhiteSpace(exportPatient.PatientContactAddress?.City) ||
                !string.IsNullOrWhiteSpace(exportPatient.PatientContactAddress?.Zip))
            {
                bavariaSolronorDemographicDataType.Street = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength50, exportPatient.PatientContactAddress?.Address1);
                bavariaSolronorDemographicDataType.PostalCode =
                    _bavariaSolronorDataValueConverterService.GetString(StringFieldLength10, exportPatient.PatientContactAddress?.Zip);
                bavariaSolronorDemographicDataType.City = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength40, exportPatient.PatientContactAddress?.City);
            }
            else if (!string.IsNullOrWhiteSpace(exportPatient.CaregiverContactAddress?.Address1) ||
                !string.IsNullOrWhiteSpace(exportPatient.CaregiverContactAddress?.City) ||
                !string.IsNullOrWhiteSpace(exportPatient.CaregiverContactAddress?.Zip))
            {
                bavariaSolronorDemographicDataType.Street = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength50, exportPatient.CaregiverContactAddress?.Address1);
                bavariaSolronorDemographicDataType.PostalCode = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength10, exportPatient.CaregiverContactAddress?.Zip);
                bavariaSolronorDemographicDataType.City = _bavariaSolronorDataValueConverterService.GetString(StringFieldLength40, exportPatient.CaregiverContactAddress?.City);
            }

            // The phone follows the same patient-then-caregiver fallback, and within the chosen
            // address the landline wins over the cell phone. The branches can drop the
            // null-conditional operator because their conditions have already proved that address
            // non-null.
            if (!string.IsNullOrWhiteSpace(exportPatient.PatientContactAddress?.Phone) ||
                !string.IsNullOrWhiteSpace(exportPatient.PatientContactAddress?.CellPhone))
            {
                bavariaSolronorDemographicDataType.Telephone = !string.IsNullOrWhiteSpace(exportPatient.PatientContactAddress?.Phone) ?
                    _bavariaSolronorDataValueConverterService.GetString(StringFieldLength30, exportPatient.PatientContactAddress.Phone) :
                    _bavariaSolronorDataValueConverterService.GetString(StringFieldLength30, exportPatient.PatientContactAddress.CellPhone);
            }
            else if (!string.IsNullOrWhiteSpace(exportPatient.CaregiverContactAddress?.Phone) ||
                     !string.IsNullOrWhiteSpace(exportPatient.CaregiverContactAddress?.CellPhone))
            {
                bavariaSolronorDemographicDataType.Telephone = !string.IsNullOrWhiteSpace(exportPatient.CaregiverContactAddress?.Phone) ?
                    _bavariaSolronorDataValueConverterService.GetString(StringFieldLength30, exportPatient.CaregiverContactAddress.Phone) :
                    _bavariaSolronorDataValueConverterService.GetString(StringFieldLength30, exportPatient.CaregiverContactAddress.CellPhone);
            }

            // Patient was checked non-null at the top; only the isSibling item of the returned
            // pair is stored.
            var siblingState = _bavariaSolronorSiblingStateConverterService.Convert(exportPatient.Patient?.BirthOrder);
            bavariaSolronorDemographicDataType.Mehrling = siblingState.isSibling;
        }

        // Consent status is derived from both screening and tracking consent. It is set even when
        // the tracking consent suppressed the personal fields above.
        bavariaSolronorDemographicDataType.ConsentStatus = _bavariaSolronorConsentStatusConverterService.TryGet(exportPatient.Patient.ScreeningConsent, exportPatient.Patient.TrackingConsent).bavariaSolronorConsentStatus;
        // This is a placeholder. BavariaSolronorPatientConverterService overwrites it with the result
        // computed from the risk indicators.
        bavariaSolronorDemographicDataType.RiskFactorsPresence = RiskFactorsPresenceValueType.Unknown;

        return bavariaSolronorDemographicDataType;
    }
}
