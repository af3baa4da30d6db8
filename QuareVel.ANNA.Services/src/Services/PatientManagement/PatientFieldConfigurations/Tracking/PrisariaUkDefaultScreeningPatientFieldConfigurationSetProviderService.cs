/*
 * Builds the default tracking field set for PRISARIA UK in the same way as the HiTrack provider.
 * It makes a list of entries from the inherited GetPatientField helper and wraps it in a
 * TrackingPatientFieldConfigurationSet under the PRISARIA UK signature.
 */
namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking;

using System.Collections.Generic;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

/// <summary>
/// Supplies the default field set for the PRISARIA UK tracking system. It holds child fields only, with
/// no mother or caregiver entries.
/// </summary>
internal class PrisariaUkDefaultScreeningPatientFieldConfigurationSetProviderService : PatientFieldConfigurationSetBaseService, IProvideTrackingPatientFieldConfigurationSetService
{
    /// <summary>
    /// Hands the translation service to the base class, whose helper builds every entry in Get;
    /// nothing is stored here.
    /// </summary>
    public PrisariaUkDefaultScreeningPatientFieldConfigurationSetProviderService(ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService) 
        : base(fieldNumberToDisplayNameTranslationService)
    {
    }

    /// <summary>
    /// Builds a new list and set on each call and keeps no state between calls.
    /// </summary>
    public TrackingPatientFieldConfigurationSet Get()
    {
        // Holds 11 child entries and uses four presence types. RegisteredAs alone is Required and
        // PatientHospitalId alone is NotRecommended. Last name, birth location,
        // ExternalSpecimenCollectionTime and PatientContactFirstName2 are Recommended, and the
        // other five are Optional. No entry is Hidden. For example, the child's last name and
        // birth location are Recommended here, where the HiTrack set marks them Required.
        List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>> fieldConfigurations =
        [
            GetPatientField(PatientFieldNumber.RegisteredAs, FieldPresenceType.Required),
            GetPatientField(PatientFieldNumber.PatientHospitalId, FieldPresenceType.NotRecommended),
            GetPatientField(PatientFieldNumber.PatientContactSocialSecurityNumber, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactFirstName1, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactLastName, FieldPresenceType.Recommended),
            GetPatientField(PatientFieldNumber.PatientGestationalAge, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactBirthLocation, FieldPresenceType.Recommended),
            GetPatientField(PatientFieldNumber.SpecimenClassification, FieldPresenceType.Optional),

            GetPatientField(PatientFieldNumber.PersonEthnicityCode, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.ExternalSpecimenCollectionTime, FieldPresenceType.Recommended),
            GetPatientField(PatientFieldNumber.PatientContactFirstName2, FieldPresenceType.Recommended)
        ];

        // The signature marks this as the PRISARIA UK set and must not duplicate the HiTrack one.
        TrackingPatientFieldConfigurationSet fieldConfigurationSet = new()
        {
            FieldConfigurationSetSignature = Signatures.TrackingSystemPrisariaUk,
            FieldConfigurations = fieldConfigurations
        };

        // Returns the freshly built set directly to the caller.
        return fieldConfigurationSet;
    }
}
