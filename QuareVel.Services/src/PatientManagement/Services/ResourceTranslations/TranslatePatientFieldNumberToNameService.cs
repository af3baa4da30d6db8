/*
 * Turns a patient field value into a display label for a culture. A fixed table maps each listed
 * field to a resource key in FieldLabelResources, and Get returns that key's string from the
 * resource manager for the requested culture. The table and the resource manager are both held in
 * Lazy wrappers, so neither is touched until the first Get, and the table is built once per
 * instance. A field with no entry, a blank key, or a key with no resource string yields the field
 * value's own string form, so Get never returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.ResourceTranslations;

namespace QuareVel.PatientManagement.Services.ResourceTranslations;

/// <summary>
/// Its only state is the two lazy values set in the constructor; nothing writes to the table after
/// it is built, and Get only reads it.
/// </summary>
internal class TranslatePatientFieldNumberToNameService : ITranslatePatientFieldNumberToNameService
{
    /// <summary>
    /// Holds FieldLabelResources.ResourceManager, fetched on the first translation that gets past
    /// the table lookup, so calls for unmapped fields never touch the resources.
    /// </summary>
    private readonly Lazy<ResourceManager> _lazyResourceManager;
    /// <summary>
    /// Lazy&lt;T&gt; created with only a factory uses ExecutionAndPublication mode: concurrent
    /// first calls run the factory once, and if the factory throws, that exception is cached and
    /// rethrown by every later access to Value.
    /// </summary>
    private readonly Lazy<Dictionary<PatientFieldNumber, string>> _lazyPatientFieldNumberResourceNameDictionary;

    /// <summary>
    /// Only wires up the factories; no resource is read and no table is built until Get needs them.
    /// </summary>
    public TranslatePatientFieldNumberToNameService()
    {
        // The lambda defers reading the FieldLabelResources.ResourceManager property until the
        // manager is first needed.
        _lazyResourceManager = new Lazy<ResourceManager>(() =>
                                                        {
                                                            return FieldLabelResources.ResourceManager;
                                                        });
        // The method group makes InitializeFieldNumberResourceDictionary the factory, so it runs
        // at most once per instance.
        _lazyPatientFieldNumberResourceNameDictionary = new Lazy<Dictionary<PatientFieldNumber, string>>(InitializeFieldNumberResourceDictionary);
    }

    /// <summary>
    /// Example: PatientContactDateOfBirth maps to the key PatientField_DateOfBirth, and the result
    /// is that resource's string for cultureInfo, using the resource manager's usual fallback to
    /// parent and neutral cultures. A field absent from the table returns its own string form. A
    /// null cultureInfo is passed on to GetString, which then uses the current UI culture.
    /// </summary>
    public string Get(PatientFieldNumber patientFieldNumber, CultureInfo cultureInfo)
    {
        // Fallback text computed up front from the value's ToString form; string interpolation
        // never yields null, which is what keeps every return of Get non-null.
        var patientFieldNumberResourceName = $"{patientFieldNumber}";
        // The null-conditional turns the lookup into bool?, and != true treats both a miss (false)
        // and a missing table (null) as no entry. A mapped but blank key is handled the same way,
        // so GetString is never asked for an empty or whitespace name.
        if (_lazyPatientFieldNumberResourceNameDictionary.Value?.TryGetValue(patientFieldNumber, out var fieldNumberResourceName) != true ||
            string.IsNullOrWhiteSpace(fieldNumberResourceName))
        {
            // Unmapped field or blank key: the label is the field's own string form, and the
            // resource manager is not touched.
            return patientFieldNumberResourceName;
        }

        // GetString returns null when no resource set in the culture fallback chain holds the key,
        // and ?? then yields the field's string form; the ?. on Value covers a null manager the
        // same way.
        return _lazyResourceManager.Value?.GetString(fieldNumberResourceName, cultureInfo) ?? patientFieldNumberResourceName;
    }

    /// <summary>
    /// The collection initializer calls Add for each pair, so a repeated key throws
    /// ArgumentException, and because the lazy wrapper caches that exception, every later Get on
    /// this instance would throw too. Values may repeat: PatientContactNationalityCode and
    /// PatientContactNationality both use PatientField_PatientContactNationalityCode, so they get
    /// the same label. Fields not listed here fall back to their string form in Get.
    /// </summary>
    private Dictionary<PatientFieldNumber, string> InitializeFieldNumberResourceDictionary()
    {
        // Entries are grouped by the table each field belongs to. Resource keys often differ from
        // the field names, as with PatientDischargeTimeStamp to PatientField_DischargedTimeStamp
        // or MotherContactExternalIdentifier to PatientField_MotherId, because Get takes the key
        // only from this table and never derives it from the field.
        var dictionary = new Dictionary<PatientFieldNumber, string>
                         {
                             // Patient table
                             {PatientFieldNumber.PatientRecordNumber,                          nameof(FieldLabelResources.PatientField_PatientRecordNumber)},
                             {PatientFieldNumber.PatientHospitalId,                            nameof(FieldLabelResources.PatientField_HospitalId)},

                             // NICU
                             {PatientFieldNumber.PatientNicuStatus,                             nameof(FieldLabelResources.PatientField_NicuState)},
                             {PatientFieldNumber.PatientProtocol,                              nameof(FieldLabelResources.PatientField_PatientProtocol)},

                             // Consents
                             {PatientFieldNumber.PatientConsentState,                          nameof(FieldLabelResources.PatientField_ConsentState)},
                             {PatientFieldNumber.PatientScreeningConsent,                      nameof(FieldLabelResources.PatientField_ScreeningConsent)},
                             {PatientFieldNumber.PatientTrackingConsent,                       nameof(FieldLabelResources.PatientField_TrackingConsent)},

                             {PatientFieldNumber.PatientRiskIndicatorSummary,                  nameof(FieldLabelResources.PatientField_PatientRiskIndicatorSummary)},
                             {PatientFieldNumber.PatientGestationalAge,                        nameof(FieldLabelResources.PatientField_PatientGestationalAge)},

                             {PatientFieldNumber.PatientRaceTypeId,                            nameof(FieldLabelResources.PatientField_PatientRaceTypeId)},
                             {PatientFieldNumber.PatientNurseryTypeId,                         nameof(FieldLabelResources.PatientField_PatientNurseryTypeId)},
                             {PatientFieldNumber.PatientBirthOrder,                            nameof(FieldLabelResources.PatientField_PatientBirthOrder)},
                             {PatientFieldNumber.PatientBirthFacilityId,                       nameof(FieldLabelResources.PatientField_PatientBirthFacilityId)},
                             {PatientFieldNumber.PatientDischargeTimeStamp,                   nameof(FieldLabelResources.PatientField_DischargedTimeStamp)},
                             {PatientFieldNumber.PatientDeceasedTimeStamp,                     nameof(FieldLabelResources.PatientField_DeceasedTimeStamp)},
                             {PatientFieldNumber.PatientPublicHealthServicesRejected,          nameof(FieldLabelResources.PatientField_PublicHealthServicesRejected)},
                             {PatientFieldNumber.PatientImportantRemark,                       nameof(FieldLabelResources.PatientField_ImportantRemark)},

                             // Patient Contact table
                             {PatientFieldNumber.PatientContactFirstName1,                     nameof(FieldLabelResources.PatientField_PatientContactFirstName1)},
                             {PatientFieldNumber.PatientContactLastName,                       nameof(FieldLabelResources.PatientField_PatientContactLastName)},
                             {PatientFieldNumber.PatientContactDateOfBirth,                    nameof(FieldLabelResources.PatientField_DateOfBirth)},
                             {PatientFieldNumber.PatientContactTimeOfBirth,                    nameof(FieldLabelResources.PatientField_TimeOfBirth)},
                             {PatientFieldNumber.PatientContactGender,                         nameof(FieldLabelResources.PatientField_Gender)},
                             {PatientFieldNumber.PatientContactBirthLocation,                  nameof(FieldLabelResources.PatientField_PatientContactBirthLocation)},
                             {PatientFieldNumber.PatientContactWeight,                         nameof(FieldLabelResources.PatientField_PatientContactWeight)},
                             {PatientFieldNumber.PatientContactHeight,                         nameof(FieldLabelResources.PatientField_PatientContactHeight)},
                             {PatientFieldNumber.PatientContactLanguageCode,                   nameof(FieldLabelResources.PatientField_PatientContactLanguageCode)},
                             {PatientFieldNumber.PatientContactNationalityCode,                nameof(FieldLabelResources.PatientField_PatientContactNationalityCode)},
                             {PatientFieldNumber.PatientContactNationality,                    nameof(FieldLabelResources.PatientField_PatientContactNationalityCode)},
                             {PatientFieldNumber.PatientContactTitle,                          nameof(FieldLabelResources.PatientField_PatientContactTitle)},
                             {PatientFieldNumber.PatientContactInitial,                        nameof(FieldLabelResources.PatientField_PatientContactInitial)},
                             {PatientFieldNumber.PatientContactAlsoKnownAs,                    nameof(FieldLabelResources.PatientField_PatientContactAlsoKnownAs)},
                             {PatientFieldNumber.PatientContactSocialSecurityNumber,           nameof(FieldLabelResources.PatientField_PatientContactSocialSecurityNumber)},
                             {PatientFieldNumber.PatientContactEMail2,                         nameof(FieldLabelResources.PatientField_PatientContactEMail2)},
                             {PatientFieldNumber.PatientContactCreated,                        nameof(FieldLabelResources.PatientField_PatientContactCreated)},
                             {PatientFieldNumber.PatientContactModified,                       nameof(FieldLabelResources.PatientField_PatientContactModified)},
                             {PatientFieldNumber.PatientContactPrimaryAddressAddress1,         nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressAddress1)},
                             {PatientFieldNumber.PatientContactPrimaryAddressAddress2,         nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressAddress2)},
                             {PatientFieldNumber.PatientContactPrimaryAddressZip,              nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressZip)},
                             {PatientFieldNumber.PatientContactPrimaryAddressCity,             nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressCity)},
                             {PatientFieldNumber.PatientContactPrimaryAddressState,            nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressState)},
                             {PatientFieldNumber.PatientContactPrimaryAddressCountry,          nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressCountry)},
                             {PatientFieldNumber.PatientContactPrimaryAddressPhone,            nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressPhone)},
                             {PatientFieldNumber.PatientContactPrimaryAddressCellPhone,        nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressCellPhone)},
                             {PatientFieldNumber.PatientContactPrimaryAddressFax,              nameof(FieldLabelResources.PatientField_PatientContactPrimaryAddressFax)},

                             // Mother Contact table
                             {PatientFieldNumber.MotherContactFirstName1,                      nameof(FieldLabelResources.PatientField_MotherContactFirstName1)},
                             {PatientFieldNumber.MotherContactLastName,                        nameof(FieldLabelResources.PatientField_MotherContactLastName)},
                             {PatientFieldNumber.MotherContactMaidenName,                      nameof(FieldLabelResources.PatientField_MotherContactMaidenName)},
                             {PatientFieldNumber.MotherContactDateOfBirth,                     nameof(FieldLabelResources.PatientField_MotherContactDateOfBirth)},
                             {PatientFieldNumber.MotherContactSocialSecurityNumber,                   nameof(FieldLabelResources.PatientField_MotherSocialSecurityNumber)},
                             {PatientFieldNumber.MotherContactExternalIdentifier,                                     nameof(FieldLabelResources.PatientField_MotherId)},
                             {PatientFieldNumber.MotherContactLanguageCode,                           nameof(FieldLabelResources.PatientField_MotherLanguageCode)},
                             {PatientFieldNumber.MotherContactEMail1,                           nameof(FieldLabelResources.PatientField_MotherContactEmail)},
                             {PatientFieldNumber.MotherContactRaceType,                      nameof(FieldLabelResources.PatientField_MotherContactRaceTypeId)},
                             {PatientFieldNumber.MotherContactEthnicity,                       nameof(FieldLabelResources.PatientField_MotherContactEthnicity)},
                             {PatientFieldNumber.MotherContactEducationLevel,                              nameof(FieldLabelResources.PatientField_MotherEducation)},
                             {PatientFieldNumber.MotherContactPrimaryAddressAddress1,                 nameof(FieldLabelResources.PatientField_MotherContactAddressAddress1)},
                             {PatientFieldNumber.MotherContactPrimaryAddressAddress2,                 nameof(FieldLabelResources.PatientField_MotherContactAddressAddress2)},
                             {PatientFieldNumber.MotherContactPrimaryAddressZip,                      nameof(FieldLabelResources.PatientField_MotherContactAddressZip)},
                             {PatientFieldNumber.MotherContactPrimaryAddressCity,                     nameof(FieldLabelResources.PatientField_MotherContactAddressCity)},
                             {PatientFieldNumber.MotherContactPrimaryAddressState,                    nameof(FieldLabelResources.PatientField_MotherContactAddressState)},
                             {PatientFieldNumber.MotherContactPrimaryAddressCountry,                  nameof(FieldLabelResources.PatientField_MotherContactAddressCountry)},
                             {PatientFieldNumber.MotherContactPrimaryAddressPhone,                    nameof(FieldLabelResources.PatientField_MotherContactAddressPhone)},
                             {PatientFieldNumber.MotherContactPrimaryAddressCellPhone,                nameof(FieldLabelResources.PatientField_MotherContactAddressCellPhone)},

                             // Caregiver Contact table
                             {PatientFieldNumber.CaregiverContactFirstName1,                   nameof(FieldLabelResources.PatientField_CaregiverContactFirstName1)},
                             {PatientFieldNumber.CaregiverContactLastName,                     nameof(FieldLabelResources.PatientField_CaregiverContactLastName)},
                             {PatientFieldNumber.CaregiverContactLanguageCode,                        nameof(FieldLabelResources.PatientField_CaregiverLanguageCode)},
                             {PatientFieldNumber.CaregiverContactEMail1,                        nameof(FieldLabelResources.PatientField_CaregiverContactEmail)},
                             {PatientFieldNumber.CaregiverContactSocialSecurityNumber,                nameof(FieldLabelResources.PatientField_CaregiverSocialSecurityNumber)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressAddress1,                     nameof(FieldLabelResources.PatientField_CaregiverContactAddress1)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressAddress2,                     nameof(FieldLabelResources.PatientField_CaregiverContactAddress2)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressZip,                   nameof(FieldLabelResources.PatientField_CaregiverContactAddressZip)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressCity,                  nameof(FieldLabelResources.PatientField_CaregiverContactAddressCity)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressCountry,               nameof(FieldLabelResources.PatientField_CaregiverContactAddressCountry)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressState,                 nameof(FieldLabelResources.PatientField_CaregiverContactAddressState)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressPhone,                 nameof(FieldLabelResources.PatientField_CaregiverContactAddressPhone)},
                             {PatientFieldNumber.CaregiverContactPrimaryAddressCellPhone,             nameof(FieldLabelResources.PatientField_CaregiverContactAddressCellPhone)},

                             // Provider table
                             {PatientFieldNumber.PatientMedication,                            nameof(FieldLabelResources.PatientField_PatientMedication)},
                             {PatientFieldNumber.PatientAudiologist,                           nameof(FieldLabelResources.PatientField_PatientAudiologist)},
                             {PatientFieldNumber.PatientPhysician,                             nameof(FieldLabelResources.PatientField_PatientPhysician)},
                             {PatientFieldNumber.PatientAudiologyReferral,                     nameof(FieldLabelResources.PatientField_PatientAudiologyReferral)},
                             {PatientFieldNumber.PatientReferralTo,                            nameof(FieldLabelResources.PatientField_PatientReferralTo)},
                             {PatientFieldNumber.PatientReferralFrom,                          nameof(FieldLabelResources.PatientField_PatientReferralFrom)},
                             {PatientFieldNumber.PatientReferralDate,                          nameof(FieldLabelResources.PatientField_PatientReferralDate)},
                             {PatientFieldNumber.PatientReferralPhone,                         nameof(FieldLabelResources.PatientField_PatientReferralPhone)},
                         };
        // Becomes the Lazy value; Get only reads it afterwards, so the table stays as built for
        // the life of the instance.
        return dictionary;
    }
}
