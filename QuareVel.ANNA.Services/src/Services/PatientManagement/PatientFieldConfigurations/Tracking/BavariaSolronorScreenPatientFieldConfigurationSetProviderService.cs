/*
 * Builds the tracking field configuration set for the Bavaria SOLRONOR screening exchange and tags
 * it with that exchange's signature. The constructor holds no state of its own and only passes the
 * translation service to the base class. Get then calls the inherited patient, mother and
 * caregiver helpers once per field, in a fixed order. Each call to Get builds a new list and a new
 * set object, so callers do not share the collection it returns.
 */
using System.Collections.Generic;

using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;
using QuareVel.PatientManagement.Model.FieldConfigurations;

namespace QuareVel.ANNA.Services.Services.PatientManagement.PatientFieldConfigurations.Tracking;

/// <summary>
/// Supplies the tracking field configuration set for the Bavaria SOLRONOR screening exchange. The
/// building helpers and the display-name translation come from
/// PatientFieldConfigurationSetBaseService.
/// </summary>
internal class BavariaSolronorScreenPatientFieldConfigurationSetProviderService :
    PatientFieldConfigurationSetBaseService,
    IProvideTrackingPatientFieldConfigurationSetService
{
    /// <summary>
    /// The display-name translation service is handed straight to the base class, which its field
    /// helpers use. This class stores nothing itself, so the constructor has no other setup to do.
    /// </summary>
    public BavariaSolronorScreenPatientFieldConfigurationSetProviderService(
        ITranslatePatientFieldNumberToNameService fieldNumberToDisplayNameTranslationService)
        : base(fieldNumberToDisplayNameTranslationService)
    {
    }

    /// <summary>
    /// Takes no input and builds the whole set in one step: it fills the ordered list, then wraps
    /// that list in a set that carries the exchange signature. The set is built up fully before it
    /// is returned.
    /// </summary>
    public TrackingPatientFieldConfigurationSet Get()
    {
        // The list goes into FieldConfigurations as it is, so each entry's position here is the
        // order consumers see. Moving a line changes that order. The list holds 32 entries: 18 for
        // the patient, 7 for the mother and 7 for the caregiver. The mother and caregiver blocks
        // ask for the same seven kinds of data in the same order. Most entries are Mandatory. Only
        // the patient contact last name is Required, and only the patient weight is Optional.
        // Nothing checks for repeated field numbers, so keep each field number to one line when
        // adding entries.
        List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>> orderedFieldConfigurations =
        [
            // Patient personal data
            GetPatientField(PatientFieldNumber.PatientContactLastName, FieldPresenceType.Required),
            GetPatientField(PatientFieldNumber.RegistrationDate, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.ExternalSampleLabel, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.PatientImportantRemark, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.CollectionTime, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.PatientContactGender, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.WeightUnit, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.HeightUnit, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.PatientGestationalAge, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.Temperature, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.FeedingStartTime, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.FeedingStartDate, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.FeedingType, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.PatientContactDateOfBirth, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.Apgar, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.PatientContactWeight, FieldPresenceType.Optional),
            GetPatientField(PatientFieldNumber.PatientContactPrimaryAddressZip, FieldPresenceType.Mandatory),
            GetPatientField(PatientFieldNumber.IsTransfusion, FieldPresenceType.Mandatory),

            // Mother personal data
            GetMotherField(PatientFieldNumber.MotherContactLastName, FieldPresenceType.Mandatory),
            GetMotherField(PatientFieldNumber.MotherContactFirstName1, FieldPresenceType.Mandatory),
            GetMotherField(PatientFieldNumber.MotherContactDateOfBirth, FieldPresenceType.Mandatory),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressAddress1, FieldPresenceType.Mandatory),
            GetMotherField(PatientFieldNumber.MotherHouseNumber, FieldPresenceType.Mandatory),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressZip, FieldPresenceType.Mandatory),
            GetMotherField(PatientFieldNumber.MotherContactPrimaryAddressCity, FieldPresenceType.Mandatory),

            // Caregiver personal data
            GetCaregiverField(PatientFieldNumber.CaregiverContactLastName, FieldPresenceType.Mandatory),
            GetCaregiverField(PatientFieldNumber.CaregiverContactFirstName1, FieldPresenceType.Mandatory),
            GetCaregiverField(PatientFieldNumber.CaregiverContactDateOfBirth, FieldPresenceType.Mandatory),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressAddress1, FieldPresenceType.Mandatory),
            GetCaregiverField(PatientFieldNumber.CaregiverHouseNumber, FieldPresenceType.Mandatory),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressZip, FieldPresenceType.Mandatory),
            GetCaregiverField(PatientFieldNumber.CaregiverContactPrimaryAddressCity, FieldPresenceType.Mandatory),
        ];

        // The signature ties this set to the Bavaria SOLRONOR data exchange. Any other provider that
        // reuses Signatures.DataExchangeBavariaSolronor would be tagged as the same exchange.
        return new TrackingPatientFieldConfigurationSet
        {
            FieldConfigurationSetSignature = Signatures.DataExchangeBavariaSolronor,
            FieldConfigurations = orderedFieldConfigurations,
        };
    }
}
