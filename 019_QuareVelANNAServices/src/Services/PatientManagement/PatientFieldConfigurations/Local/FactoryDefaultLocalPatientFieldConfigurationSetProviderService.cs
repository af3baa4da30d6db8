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
        // Builds a new list on every call, so a caller that edits the returned set never changes
        // what later calls return. Entries are grouped as patient, then mother, then caregiver,
        // and each group uses its own helper so the field lands in the matching group. Only the
        // patient's record number is Required by default. The birth timestamp is ReadOnly. Mother and caregiver fields are all
        // Optional, so a record with no mother or caregiver data still meets these defaults.
        // Changing a presence value here changes the factory default for every installation that
        // has not replaced this set.
        var fieldConfigurations =
            new List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>
            {
                // Patient ---------------------------------------------------
                GetPatientField(PatientFieldNumber.PatientRecordNumber, FieldPresenceType.Required),
                GetPatientField(PatientFieldNumber.PatientContactDateOfBirth, FieldPresenceType.ReadOnly),
                GetPatientField(PatientFieldNumber.PatientGestationalAge, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.PatientContactGender, FieldPresenceType.Recommended),
                GetPatientField(PatientFieldNumber.PatientVitality, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactFirstName1, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactFirstName2, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactLastName, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactTitle, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressAddress1, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressZip, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCity, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressState, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCountry, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactEMail1, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientImportantRemark, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressPhone, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactWeight, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientBirthFacilityId, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientPhysician, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientNicuStatus, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactLanguageCode, FieldPresenceType.Optional),
                GetPatientField(PatientFieldNumber.PatientContactNationality, FieldPresenceType.Optional),

                // Mother ----------------------------------------------------
                GetMotherField(PatientFieldNumber.MotherContactFirstName1, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactLastName, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactEMail1, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactFirstName2, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactMaidenName, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressPhone, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressAddress1, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressZip, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCity, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressState, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCountry, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactExternalIdentifier, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactNationalityCode, FieldPresenceType.Optional),
                GetMotherField(PatientFieldNumber.MotherContactLanguageCode, FieldPresenceType.Optional),

                // Caregiver -------------------------------------------------
                GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName1, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactLastName, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactEMail1, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName2, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressPhone, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCellPhone, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressAddress1, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressZip, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCity, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressState, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCountry, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactNationalityCode, FieldPresenceType.Optional),
                GetCaregiverField(PatientFieldNumber.CaregiverContactGender, FieldPresenceType.Optional),
            };

        // The FactoryDefaultSettings signature is what marks this set as the factory default
        // rather than a customised one. The list built above is assigned as it is, so any later
        // change to this set's FieldConfigurations also affects that list.
        var fieldConfigurationSet = new LocalPatientFieldConfigurationSet
        {
            FieldConfigurationSetSignature = Signatures.FactoryDefaultSettings,
            FieldConfigurations = fieldConfigurations
        };

        // Each call returns a separate set instance, so callers may change it without affecting
        // other callers.
        return fieldConfigurationSet;
    }
}
