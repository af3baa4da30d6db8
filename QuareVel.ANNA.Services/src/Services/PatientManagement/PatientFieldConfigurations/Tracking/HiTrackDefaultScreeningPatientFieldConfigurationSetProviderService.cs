/*
 * Builds the fixed default tracking field set for the HiTrack system. It makes a list of entries,
 * each pairing a PatientFieldNumber with a FieldPresenceType, and wraps the list in a
 * TrackingPatientFieldConfigurationSet stamped with the HiTrack signature. The entries come from
 * helpers inherited from PatientFieldConfigurationSetBaseService, which gets the translation
 * service through the constructor. Get takes no input and keeps no state between calls.
 */
namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking;

using System.Collections.Generic;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

/// <summary>
/// Implements IProvideTrackingPatientFieldConfigurationSetService, so it can stand wherever a
/// tracking set provider is expected; besides the constructor, its only method is Get.
/// </summary>
internal class HiTrackDefaultScreeningPatientFieldConfigurationSetProviderService : PatientFieldConfigurationSetBaseService, IProvideTrackingPatientFieldConfigurationSetService
{
    /// <summary>
    /// Hands the translation service straight to the base class, whose helpers build every entry in
    /// Get; this class stores nothing of its own.
    /// </summary>
    public HiTrackDefaultScreeningPatientFieldConfigurationSetProviderService(ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService) 
        : base(fieldNumberToDisplayNameTranslationService)
    {
    }

    /// <summary>
    /// Builds a new list and a new set on every call, so adding or removing entries in a returned
    /// list does not change what later calls return.
    /// </summary>
    public TrackingPatientFieldConfigurationSet Get()
    {
        // Holds 46 entries: 20 child fields through GetPatientField, 17 through GetMotherField and
        // 9 through GetCaregiverField. Only Required, Optional and Hidden occur. Five fields are
        // Required: RegisteredAs, the child's last name and birth location, and the mother's
        // maiden name and family name at birth. Of the nine caregiver entries, only last name and
        // first name are Optional and the other seven are Hidden. Hidden fields stay in the list
        // rather than being left out, so showing one means changing its presence type, not adding
        // a line.
        List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>> fieldConfigurations =
        [
            GetPatientField(PatientFieldNumber.RegisteredAs, FieldPresenceType.Required),
            GetPatientField(PatientFieldNumber.PatientHospitalId, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactLastName, FieldPresenceType.Required),
            GetPatientField(PatientFieldNumber.PatientContactFirstName1, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientGestationalAge, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactBirthLocation, FieldPresenceType.Required),
            GetPatientField(PatientFieldNumber.SpecimenClassification, FieldPresenceType.Optional),

            GetPatientField(PatientFieldNumber.PatientContactGender, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactTimeOfBirth, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.MultipleBirthIndicator, FieldPresenceType.Hidden),
            GetPatientField(PatientFieldNumber.PatientBirthOrder, FieldPresenceType.Hidden),

            GetPatientField(PatientFieldNumber.PatientContactWeight, FieldPresenceType.Hidden),
            GetPatientField(PatientFieldNumber.FeedingPractice, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.MaritalStatusCode, FieldPresenceType.Optional),

            GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressAddress1, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressPhone, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.LocalPatientRelativesInformation, FieldPresenceType.Optional),

            GetPatientField(PatientFieldNumber.GenderIdentityCode, FieldPresenceType.Hidden),
            GetPatientField(PatientFieldNumber.LocalBirthTimeA, FieldPresenceType.Hidden),
            GetPatientField(PatientFieldNumber.PersonEthnicityCode, FieldPresenceType.Optional),

            // Mother's Part
            GetMotherField(PatientFieldNumber.MotherContactMaidenName, FieldPresenceType.Required),
            GetMotherField(PatientFieldNumber.MotherContactLastName, FieldPresenceType.Hidden),
            GetMotherField(PatientFieldNumber.PatientMotherFamilyNameAtBirthExtended, FieldPresenceType.Required),
            GetMotherField(PatientFieldNumber.MotherContactFirstName1, FieldPresenceType.Hidden),
            GetMotherField(PatientFieldNumber.MotherContactFirstName2, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.PatientMotherEstimatedAge, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.PatientMotherActualAge, FieldPresenceType.Hidden),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressAddress1, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressPhone, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactEthnicity, FieldPresenceType.Hidden),
            GetMotherField(PatientFieldNumber.MotherContactBirthLocation, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.PatientMotherOccupationCode, FieldPresenceType.Hidden),
            GetMotherField(PatientFieldNumber.PatientMotherTreatmentActualDate, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.PatientMotherPersonRelatedInformation, FieldPresenceType.Optional),
            GetMotherField(PatientFieldNumber.MotherContactEducationLevel, FieldPresenceType.Hidden),
            GetMotherField(PatientFieldNumber.PatientMotherMaritalStatusCode, FieldPresenceType.Hidden),
            GetMotherField(PatientFieldNumber.MotherContactExternalIdentifier, FieldPresenceType.Optional),

            // Caregiver's Part
            GetCaregiverField(PatientFieldNumber.CaregiverContactLastName, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName1, FieldPresenceType.Optional),
            GetCaregiverField(PatientFieldNumber.CaregiverEthnicityCode, FieldPresenceType.Hidden),
            GetCaregiverField(PatientFieldNumber.CaregiverRelationship, FieldPresenceType.Hidden),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressAddress1, FieldPresenceType.Hidden),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressPhone, FieldPresenceType.Hidden),
            GetCaregiverField(PatientFieldNumber.CaregiverOccupationCode, FieldPresenceType.Hidden),
            GetCaregiverField(PatientFieldNumber.CaregiverEducationLevelCode, FieldPresenceType.Hidden),
            GetCaregiverField(PatientFieldNumber.CaregiverReferralDeclination, FieldPresenceType.Hidden),
        ];

        // Tags the set with the HiTrack signature; the PRISARIA UK provider builds its set the
        // same way under its own signature.
        TrackingPatientFieldConfigurationSet fieldConfigurationSet = new()
        {
            FieldConfigurationSetSignature = Signatures.TrackingSystemHiTrack,
            FieldConfigurations = fieldConfigurations
        };

        // Returns the set without further checks, so a field number written twice in the list
        // above would reach the caller twice.
        return fieldConfigurationSet;
    }
}
