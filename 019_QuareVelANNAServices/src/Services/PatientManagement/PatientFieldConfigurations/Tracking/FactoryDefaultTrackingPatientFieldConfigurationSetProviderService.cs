using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking;

/// <summary>
/// Erzeugt den Service, der eine Werkseinstellung von Feldkonfigurationen auf Basis eines festem C#-Codes bereitstellt.
/// </summary>
internal class FactoryDefaultTrackingPatientFieldConfigurationSetProviderService : PatientFieldConfigurationSetBaseService, IProvideTrackingPatientFieldConfigurationSetService
{
    /// <summary>
    /// Erzeugt den Service, der eine Werkseinstellung von Feldkonfigurationen auf Basis eines festem C#-Codes bereitstellt.
    /// </summary>
    /// <param name="fieldNumberToDisplayNameTranslationService">Der Service, der für die Übersetzung einer Feldnummer in einen Anzeigenamen verwendet werden kann.</param>
    public FactoryDefaultTrackingPatientFieldConfigurationSetProviderService(ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService)
        : base(fieldNumberToDisplayNameTranslationService)
    { }

    /// <summary>/// <inheritdoc/></summary>
    public TrackingPatientFieldConfigurationSet Get() => new TrackingPatientFieldConfigurationSet
    {
        FieldConfigurationSetSignature = Signatures.FactoryDefaultSettings,
        FieldConfigurations = new List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>()
        {
            GetPatientField(PatientFieldNumber.PatientContactLastName, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactFirstName1, FieldPresenceType.ForAPurpose),
            GetPatientField(PatientFieldNumber.PatientContactTitle, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientContactGender, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactDateOfBirth, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactEMail1, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientHospitalId, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientRecordNumber, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientImportantRemark, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressAddress1, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressZip, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCity, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCountry, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientDeceasedTimeStamp, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientContactHeight, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientContactWeight, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientPhysician, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactLastName, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactFirstName1, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactMaidenName, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactDateOfBirth, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactTitle, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactBirthLocation, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactLanguageCode, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactNationalityCode, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCity, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactEMail1, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressPhone, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressAddress1, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressZip, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCountry, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressAddress2, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressState, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactFirstName2, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactGender, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactExternalIdentifier, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactEthnicity, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactHeight, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactWeight, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressFax, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText1, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText2, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText3, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText4, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText5, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText6, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText7, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText8, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText9, FieldPresenceType.Unavailable),
            GetMotherField(PatientFieldNumber.MotherContactFreeText10, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactLastName, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName1, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactDateOfBirth, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactTitle, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactGender, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactLanguageCode, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactNationalityCode, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCity, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactEMail1, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressPhone, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressAddress1, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressZip, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCountry, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressAddress2, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressState, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName2, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactExternalIdentifier, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactHeight, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactWeight, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressFax, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText1, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText2, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText3, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText4, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText5, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText6, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText7, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText8, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText9, FieldPresenceType.Unavailable),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFreeText10, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientFreeText1, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientFreeText2, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientFreeText3, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientFreeText4, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientFreeText5, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientFreeText6, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientFreeText7, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientFreeText8, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientFreeText9, FieldPresenceType.Unavailable),
            GetPatientField(PatientFieldNumber.PatientFreeText10, FieldPresenceType.Unavailable),
        },
    };
}
