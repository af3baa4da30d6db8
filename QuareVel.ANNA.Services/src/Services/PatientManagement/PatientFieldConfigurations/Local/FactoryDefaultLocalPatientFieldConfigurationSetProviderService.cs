/*
 * Builds the built-in (factory default) local patient field configuration set: a fixed list that
 * gives each patient, mother and caregiver field number a presence type. The constructor only
 * hands the field-number translation service to the base class. Get builds the whole list from
 * scratch on every call, using one helper per section. It then wraps the list in a
 * LocalPatientFieldConfigurationSet tagged with the factory-default signature. The service keeps
 * no state between calls, so calls can come in any order and each returns a new set.
 */
namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Local;

using System.Collections.Generic;

using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Local;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

/// <summary>
/// Represents a service that provides a <see cref="LocalPatientFieldConfigurationSet" />.
/// </summary>
internal class FactoryDefaultLocalPatientFieldConfigurationSetProviderService
    : PatientFieldConfigurationSetBaseService, IProvideLocalPatientFieldConfigurationSetService
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FactoryDefaultLocalPatientFieldConfigurationSetProviderService" /> class.
    /// </summary>
    /// <param name="fieldNumberToDisplayNameTranslationService">
    /// The service that provides translations for <see cref="PatientFieldNumber" />.
    /// </param>
    public FactoryDefaultLocalPatientFieldConfigurationSetProviderService(ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService)
        : base(fieldNumberToDisplayNameTranslationService)
    {
    }

    /// <summary>
    /// Gets the local patient field configuration set.
    /// </summary>
    /// <returns>
    /// The local patient field configuration set.
    /// </returns>
    public LocalPatientFieldConfigurationSet Get()
    {
        // Each entry pairs a PatientFieldNumber with a FieldPresenceType through the helper for
        // its section: GetPatientField, GetMotherField or GetCaregiverField. A field added later
        // should go in the section whose helper matches its field number. In the patient section,
        // PatientRecordNumber is the only Required field. The external alternative identifier and
        // date of birth are ReadOnly, and the fields from gestational age through homecare start
        // are Recommended. Everything after that in the patient section, and every mother and
        // caregiver entry, is Optional. A List keeps entries in the order written and does not
        // drop duplicates, so listing a field number twice gives two entries.
        var fieldConfigurations =
            new List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>
            {
                // Patient ---------------------------------------------------
                GetPatientField(PatientFieldNumber.PatientRecordNumber, FieldPresenceType.Required),
                GetPatientField(PatientFieldNumber.Patient_PatientIdentifier_ExternalAlternative, FieldPresenceType.ReadOnly),
                GetPatientField(PatientFieldNumber.PatientContactDateOfBirth, FieldPresenceType.ReadOnly),
                GetPatientField(PatientFieldNumber.PatientGestationalAge, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.PatientContactGender, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_IsVip, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_IsTwin, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_IsOnImportantPatientList, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_IsMultipleBirth, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_AdoptiveStatus, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareActive, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareForSevenDays, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareForFourteenDays, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareForTwentyDays, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareForTwentyEightDays, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_EddProvidedByDelivery, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_AddFieldAId, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_AddFieldAMasterIdentifier, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_AddFieldBId, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareStart, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareEnd, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareAgeBeyond3Starts, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareAgeBeyond3Ends, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareDischargedDuringAgeBeyond3, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareRestTime, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareRest_mean, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareRest_min, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareRest_max, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareRest_conf_low, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HomecareRest_conf_high, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Apgar, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactFirstName1, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_FirstName_normalized, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactFirstName2, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactLastName, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_MaidenName, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Suffix, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Suffix_normalized, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Prefix, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Prefix_normalized, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressAddress1, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_HouseNumber, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressZip, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCity, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_City_normalized, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressState, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCountry, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Country_normalized, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactEMail1, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Comment, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_TelephoneNumber_Internal, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_TelephoneNumber_External, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Note, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_MarkersCsString, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactWeight, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_BirthLength, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_HeadCircumference, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_BirthHospital, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_BirthWard, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_AttendingPhysician, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_ReferringPhysician, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_InsuranceName, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_InsuranceNumber, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_IntensiveCareStay, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_IntensiveCareDays, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Ototoxics, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_FamilyHistory, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Jaundice, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_CraniofacialAnomalies, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Syndromes, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Infections, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Meningitis, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Ventilation, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Hyperbilirubinemia, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_LowApgar, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactLanguageCode, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactNationality, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Ethnicity, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Generic_Religion, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.Patient_Csv_ImportId, FieldPresenceType.Optional),

                // Mother ----------------------------------------------------
                GetMotherField(PatientFieldNumber.MotherContactFirstName1, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_FirstName_normalized, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactLastName, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Comment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactEMail1, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactFirstName2, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactMaidenName, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_MaidenName_normalized, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_TelephoneNumber_External, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_TelephoneNumber_Internal, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressAddress1, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Address_HouseNumber, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressZip, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCity, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_City_normalized, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressState, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCountry, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_Country_normalized, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactExternalIdentifier, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_MotherIdentifier_ExternalAlternative, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Eddt, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_DeliveryTimeStamp, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_DeliveryPerformed, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_Note, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_MarkersCsString, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Gravida, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Para, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_IntensiveCarePatient, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_FirstVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_SecondVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_ThirdVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_FourthVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_FifthVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_SixthVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_SeventhVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_EighthVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_NinthVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_TenthVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_EleventhVisitVisitAppointment, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Csv_ImportId, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_IsBreastFeeding, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_IsEmployed, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_IsMarried, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_IsSmoking, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_IsVaccinated, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_IsVipCaregiver, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_AffectedBy_Flood, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.Mother_Generic_Smoker, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactNationalityCode, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactLanguageCode, FieldPresenceType.Optional),

                // Caregiver -------------------------------------------------
                GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName1, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_FirstName_normalized, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactLastName, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Comment, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactEMail1, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName2, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_TelephoneNumber_External, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_TelephoneNumber_Internal, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressAddress1, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Address_HouseNumber, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressZip, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCity, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_City_normalized, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressState, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCountry, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_Country_normalized, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareActive, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareStart, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareEnd, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareForSevenDays, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareForFourteenDays, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareForTwentyDays, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareForTwentyEightDays, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareAgeBeyond3Starts, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareAgeBeyond3Ends, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareDischargedDuringAgeBeyond3, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareRestTime, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareRest_mean, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareRest_min, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareRest_max, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareRest_conf_low, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_HomecareRest_conf_high, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_WantsToGetLegalGuardian, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_HomecareWishInformation, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_Role, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactNationalityCode, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_IsNursingHome, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactGender, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_hospital_id, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_kind_of_contact, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_opted_out_start, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_opted_out_end, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_preferred_contact, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_privacy_section_active, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_privacy_section_contact, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_receive_induction, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_receive_notification, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.Caregiver_Generic_receive_operational_info, FieldPresenceType.Optional)
            };

        // The set is tagged with the FactoryDefaultSettings signature, so every set this method
        // returns carries that same signature whatever the list holds. FieldConfigurations
        // receives the list built just above, so changes to the entries or presence types there
        // are the only way to change what this set contains.
        var fieldConfigurationSet = new LocalPatientFieldConfigurationSet
        {
            FieldConfigurationSetSignature = Signatures.FactoryDefaultSettings,
            FieldConfigurations = fieldConfigurations
        };

        // Each call builds a new list and a new set object. Changes a caller makes to the returned
        // set or its list therefore do not carry over into what the next call to Get returns.
        return fieldConfigurationSet;
    }
}
