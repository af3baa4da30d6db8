/*
 * Builds the field configuration set that a tracking system tagged with the Australia Queensland
 * signature uses for patient records, giving each child, mother and caregiver field a presence
 * setting of ReadOnly, Optional, Mandatory or Hidden. Get asks the base-class helpers
 * GetPatientField, GetMotherField and GetCaregiverField for one configuration entry per field
 * number and presence value, collects them in a list, and wraps that list together with the
 * signature. The class stores no state of its own: the translation service goes straight to the
 * base class. Get can be called any number of times, and each call builds a new list.
 */
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using static QuareVel.Infrastructure.FieldConfigurations.FieldPresenceType;
using static QuareVel.PatientManagement.Model.FieldConfigurations.PatientFieldNumber;
using static QuareVel.PatientManagement.Model.FieldConfigurations.PatientFieldNumberGroup;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking
{
    /// <summary>
    /// Supplies the field set for the tracking provider contract
    /// IProvideTrackingPatientFieldConfigurationSetService and inherits the per-group entry
    /// builders from PatientFieldConfigurationSetBaseService. To change which fields show, which
    /// are required, or which are read-only for this configuration, change the presence argument of
    /// the matching entry in Get; the rest of the class stays the same. The static imports let
    /// entries name field numbers and presence values without qualifying them, so every identifier
    /// inside the list refers to a PatientFieldNumber member or a FieldPresenceType member.
    /// </summary>
    internal class AustraliaQueenslandScreeningPatientFieldConfigurationProviderService : PatientFieldConfigurationSetBaseService, IProvideTrackingPatientFieldConfigurationSetService
    {
        /// <summary>
        /// Holds no field for the field-number-to-name translation service and does no work of its
        /// own; the service is passed unchanged to the base constructor. Whatever the base class
        /// does with it applies to the entries that the inherited helpers create in Get. Any
        /// dependency injection registration or manual construction of this provider must therefore
        /// supply that service, because this constructor is the only way to create an instance.
        /// </summary>
        public AustraliaQueenslandScreeningPatientFieldConfigurationProviderService(ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService) : base(fieldNumberToDisplayNameTranslationService) { }

        /// <summary>
        /// Builds the whole configuration eagerly on each call and reuses nothing between calls. A
        /// caller that changes the returned list does not affect later results. The entries appear
        /// in the order written, grouped under the Page and Section labels, and any consumer that
        /// lays fields out by list position sees that order. PatientRecordNumber is the one
        /// ReadOnly entry. PatientHospitalId and PatientContactLastName are the only Optional ones,
        /// and every other entry is either Mandatory or Hidden.
        /// </summary>
        public TrackingPatientFieldConfigurationSet Get()
        {
            // Chooses a helper for each entry to match the field's owner: patient fields use
            // GetPatientField, mother fields use GetMotherField and caregiver fields use
            // GetCaregiverField. A new entry should follow this pattern and keep the owner prefix
            // and the helper in step. Some pairs are set in opposite ways. The child's entered
            // date of birth is Mandatory while its calculated date of birth is Hidden, but for the
            // mother the calculated date of birth is Mandatory and the entered one is Hidden. In
            // the hospital discharge section, PatientFreeText1 to PatientFreeText4 are Mandatory
            // and PatientFreeText5 to PatientFreeText10 are Hidden.
            var fieldConfigList = new List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>
            {
                #region Patient Information
                // Page: 1

                // Section: Child

                GetPatientField(PatientRecordNumber, ReadOnly),
                GetPatientField(PatientHospitalId, Optional),
                GetPatientField(PatientContactTitle, Mandatory),
                GetPatientField(PatientContactFirstName1, Mandatory),
                GetPatientField(PatientContactLastName, Optional),
                GetPatientField(PatientContactInitial, Hidden),
                GetPatientField(PatientContactAlsoKnownAs, Hidden),
                GetPatientField(PatientContactGender, Mandatory),
                GetPatientField(PatientContactDateOfBirth, Mandatory),
                GetPatientField(PatientContactTimeOfBirth, Hidden),

                // Section: Child Hospital Details

                GetPatientField(PatientGestationalAge, Hidden),
                GetPatientField(PatientContactBirthLocation, Hidden),
                GetPatientField(PatientContactHeight, Hidden),
                GetPatientField(PatientContactWeight, Hidden),
                GetPatientField(PatientNicuStatus, Hidden),
                GetPatientField(PatientScreeningConsent, Hidden),
                GetPatientField(PatientTrackingConsent, Hidden),
                GetPatientField(PatientRiskIndicatorSummary, Mandatory),
                GetPatientField(PatientContactSocialSecurityNumber, Hidden),
                GetPatientField(PatientType, Hidden),
                GetPatientField(PatientBirthOrder, Hidden),
                GetPatientField(PatientVitality, Hidden),
                GetPatientField(PatientDischargeTimeStamp, Hidden),
                GetPatientField(PatientDeceasedTimeStamp, Hidden),
                GetPatientField(PatientPhysician, Hidden),
                GetPatientField(PatientPhysicianId, Hidden),
                GetPatientField(PatientAudiologist, Hidden),
                GetPatientField(PatientAudiologistId, Hidden),
                GetPatientField(PatientNurseryTypeId, Hidden),
                GetPatientField(PatientRaceTypeId, Hidden),
                GetPatientField(PatientMedication, Hidden),
                GetPatientField(PatientBirthSiteId, Hidden),
                GetPatientField(PatientBirthFacilityId, Hidden),
                GetPatientField(PatientBirthLocationTypeId, Hidden),
                GetPatientField(PatientContactFirstName2, Hidden),
                GetPatientField(PatientContactCalculatedDateOfBirth, Hidden),

                // Section: Child Contact Details

                GetPatientField(PatientContactLanguageCode, Hidden),
                GetPatientField(PatientContactNationalityCode, Hidden),
                GetPatientField(PatientContactEMail2, Hidden),
                GetPatientField(PatientContactOrganization, Hidden),
                GetPatientField(PatientContactFreeText1, Hidden),
                GetPatientField(PatientContactFreeText2, Hidden),
                GetPatientField(PatientContactFreeText3, Hidden),
                GetPatientField(PatientContactFreeText4, Hidden),
                GetPatientField(PatientContactFreeText5, Hidden),
                GetPatientField(PatientContactFreeText6, Hidden),
                GetPatientField(PatientContactFreeText7, Hidden),
                GetPatientField(PatientContactFreeText8, Hidden),
                GetPatientField(PatientContactFreeText9, Hidden),
                GetPatientField(PatientContactFreeText10, Hidden),

                // Section: Child Address

                GetPatientField(PatientContactPrimaryAddressAddress2, Hidden),
                GetPatientField(PatientContactPrimaryAddressFax, Hidden),
                GetPatientField(PatientContactPrimaryAddressComment, Hidden),
                GetPatientField(PatientContactAdditionalAddressAddress1, Hidden),
                GetPatientField(PatientContactAdditionalAddressAddress2, Hidden),
                GetPatientField(PatientContactAdditionalAddressZip, Hidden),
                GetPatientField(PatientContactAdditionalAddressCity, Hidden),
                GetPatientField(PatientContactAdditionalAddressCountry, Hidden),
                GetPatientField(PatientContactAdditionalAddressState, Hidden),
                GetPatientField(PatientContactAdditionalAddressFax, Hidden),
                GetPatientField(PatientContactAdditionalAddressEmail, Hidden),
                GetPatientField(PatientContactAdditionalAddressComment, Hidden),

                // Page: 2

                // Section: Mother

                GetMotherField(MotherContactTitle, Mandatory),
                GetMotherField(MotherContactLastName, Mandatory),
                GetMotherField(MotherContactFirstName1, Mandatory),
                GetMotherField(MotherContactInitial, Hidden),
                GetMotherField(MotherContactAlsoKnownAs, Hidden),
                GetMotherField(MotherContactDateOfBirth, Hidden),
                GetMotherField(MotherContactRaceType, Hidden),
                GetMotherField(MotherContactCalculatedDateOfBirth, Mandatory),
                GetMotherField(MotherContactLanguageCode, Mandatory),
                GetMotherField(MotherContactNationalityCode, Mandatory),
                GetMotherField(MotherContactSocialSecurityNumber, Mandatory),
                GetMotherField(MotherContactExternalIdentifier, Hidden),
                GetMotherField(MotherContactOrganization, Mandatory),
                GetMotherField(MotherContactPrimaryAddressAddress1, Mandatory),
                GetMotherField(MotherContactPrimaryAddressZip, Mandatory),
                GetMotherField(MotherContactPrimaryAddressCity, Mandatory),
                GetMotherField(MotherContactPrimaryAddressCountry, Mandatory),
                GetMotherField(MotherContactPrimaryAddressState, Mandatory),
                GetMotherField(MotherContactPrimaryAddressPhone, Mandatory),
                GetMotherField(MotherContactPrimaryAddressCellPhone, Mandatory),
                GetMotherField(MotherContactPrimaryAddressFax, Mandatory),
                GetMotherField(MotherContactEMail1, Mandatory),
                GetMotherField(MotherContactFirstName2, Hidden),
                GetMotherField(MotherContactGender, Hidden),
                GetMotherField(MotherContactHeight, Hidden),
                GetMotherField(MotherContactWeight, Hidden),
                GetMotherField(MotherContactBirthLocation, Hidden),
                GetMotherField(MotherContactEMail2, Hidden),
                GetMotherField(MotherContactFreeText1, Hidden),
                GetMotherField(MotherContactFreeText2, Hidden),
                GetMotherField(MotherContactFreeText3, Hidden),
                GetMotherField(MotherContactFreeText4, Hidden),
                GetMotherField(MotherContactFreeText5, Hidden),
                GetMotherField(MotherContactFreeText6, Hidden),
                GetMotherField(MotherContactFreeText7, Hidden),
                GetMotherField(MotherContactFreeText8, Hidden),
                GetMotherField(MotherContactFreeText9, Hidden),
                GetMotherField(MotherContactFreeText10, Hidden),
                GetMotherField(MotherContactPrimaryAddressAddress2, Hidden),
                GetMotherField(MotherContactPrimaryAddressEmail, Hidden),
                GetMotherField(MotherContactPrimaryAddressComment, Hidden),
                GetMotherField(MotherContactAdditionalAddressAddress1, Hidden),
                GetMotherField(MotherContactAdditionalAddressAddress2, Hidden),
                GetMotherField(MotherContactAdditionalAddressZip, Hidden),
                GetMotherField(MotherContactAdditionalAddressCity, Hidden),
                GetMotherField(MotherContactAdditionalAddressCountry, Hidden),
                GetMotherField(MotherContactAdditionalAddressState, Hidden),
                GetMotherField(MotherContactAdditionalAddressPhone, Hidden),
                GetMotherField(MotherContactAdditionalAddressCellPhone, Hidden),
                GetMotherField(MotherContactAdditionalAddressFax, Hidden),
                GetMotherField(MotherContactAdditionalAddressEmail, Hidden),
                GetMotherField(MotherContactAdditionalAddressComment, Hidden),

                // Section: Caregiver

                GetCaregiverField(CaregiverContactTitle, Mandatory),
                GetCaregiverField(CaregiverContactLastName, Mandatory),
                GetCaregiverField(CaregiverContactFirstName1, Mandatory),
                GetCaregiverField(CaregiverContactInitial, Mandatory),
                GetCaregiverField(CaregiverContactAlsoKnownAs, Mandatory),
                GetCaregiverField(CaregiverContactDateOfBirth, Mandatory),
                GetCaregiverField(CaregiverContactGender, Mandatory),
                GetCaregiverField(CaregiverContactLanguageCode, Mandatory),
                GetCaregiverField(CaregiverContactNationalityCode, Mandatory),
                GetCaregiverField(CaregiverContactSocialSecurityNumber, Mandatory),
                GetCaregiverField(CaregiverContactExternalIdentifier, Hidden),
                GetCaregiverField(CaregiverContactEMail1, Mandatory),
                GetCaregiverField(CaregiverContactOrganization, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressAddress1, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressZip, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressCity, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressCountry, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressState, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressPhone, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressCellPhone, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressFax, Mandatory),
                GetCaregiverField(CaregiverContactPrimaryAddressEmail, Mandatory),
                GetCaregiverField(CaregiverContactFirstName2, Hidden),
                GetCaregiverField(CaregiverContactHeight, Hidden),
                GetCaregiverField(CaregiverContactWeight, Hidden),
                GetCaregiverField(CaregiverContactBirthLocation, Hidden),
                GetCaregiverField(CaregiverContactEMail2, Hidden),
                GetCaregiverField(CaregiverContactFreeText1, Hidden),
                GetCaregiverField(CaregiverContactFreeText2, Hidden),
                GetCaregiverField(CaregiverContactFreeText3, Hidden),
                GetCaregiverField(CaregiverContactFreeText4, Hidden),
                GetCaregiverField(CaregiverContactFreeText5, Hidden),
                GetCaregiverField(CaregiverContactFreeText6, Hidden),
                GetCaregiverField(CaregiverContactFreeText7, Hidden),
                GetCaregiverField(CaregiverContactFreeText8, Hidden),
                GetCaregiverField(CaregiverContactFreeText9, Hidden),
                GetCaregiverField(CaregiverContactFreeText10, Hidden),
                GetCaregiverField(CaregiverContactPrimaryAddressAddress2, Hidden),
                GetCaregiverField(CaregiverContactPrimaryAddressComment, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressAddress1, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressAddress2, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressZip, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressCity, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressCountry, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressState, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressPhone, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressCellPhone, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressFax, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressEmail, Hidden),
                GetCaregiverField(CaregiverContactAdditionalAddressComment, Hidden),

                // Page: 4

                // Section: Hospital Discharge in Final Birth Admission

                GetPatientField(PatientFreeText1, Mandatory),
                GetPatientField(PatientFreeText2, Mandatory),
                GetPatientField(PatientFreeText3, Mandatory),
                GetPatientField(PatientFreeText4, Mandatory),
                GetPatientField(PatientFreeText5, Hidden),
                GetPatientField(PatientFreeText6, Hidden),
                GetPatientField(PatientFreeText7, Hidden),
                GetPatientField(PatientFreeText8, Hidden),
                GetPatientField(PatientFreeText9, Hidden),
                GetPatientField(PatientFreeText10, Hidden),
                GetPatientField(PatientAudiologyReferral, Hidden),
                GetPatientField(PatientReferralTo, Hidden),
                GetPatientField(PatientReferralFrom, Hidden),
                GetPatientField(PatientReferralDate, Hidden),
                GetPatientField(PatientReferralPhone, Hidden)

                #endregion

                        };

            // Uses a target-typed new, so the object created is the method's declared return type,
            // TrackingPatientFieldConfigurationSet. The list built above is assigned directly to
            // FieldConfigurations and this method does not copy it. The signature value
            // Signatures.TrackingSystemAustraliaQueensland tags the set so it can be told apart
            // from sets for other tracking systems. Changing the signature changes which tracking
            // system this set is matched to, even if every field entry stays the same.
            return new() { FieldConfigurationSetSignature = Signatures.TrackingSystemAustraliaQueensland, FieldConfigurations = fieldConfigList };
        }
    }
}
