/*
 * Merges chosen fields of an incoming patient record into a stored record by writing into the
 * stored record's own objects. Migrate reads the lazily loaded tracking configuration and gives
 * the stored record an empty object for each part it lacks. It then copies two record dates into
 * instance fields and walks the configured field numbers, passing each stored and incoming pair to
 * MigrateField and writing back what it returns. MigrateField fills empty stored values directly,
 * and replaces differing values only when the date provider's IsLarger check returns false; each
 * value it takes sets the result to true. The dates live on the instance, not in locals, so one
 * Migrate call must finish before another starts on the same instance.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.Migration;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.Dto.PatientManagement;
using QuareVel.Infrastructure.FieldConfigurations;

#endregion

namespace QuareVel.PatientManagement.Services.Migration
{
    /// <summary>
    /// Merges an incoming patient record into a stored one, field by field, and only for the fields
    /// listed in the tracking field configuration. The stored record is changed in place, and the
    /// returned result reports whether any field was written.
    /// </summary>
    internal class ExtendTrackingPatientInformationMigrationService : IMigrateTrackingPatientService
    {
        #region Private Variables

        /// <summary>
        /// Only used to compare the stored record's modification date with the incoming record's
        /// creation date before a differing value is replaced.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeProviderService;

        /// <summary>
        /// Set at the start of each Migrate call and read by MigrateField. Each call to
        /// MigrateField depends on the call that set it, so these two fields must be assigned
        /// before the field loop starts.
        /// </summary>
        private DateTime _existingDtoPatientInformationModificationDate;
        /// <summary>
        /// Nullable because the incoming record may have no Patient part. In that case this stays
        /// null and the null is passed on to the date comparison.
        /// </summary>
        private DateTime? _alienDtoPatientInformationModificationDate;

        /// <summary>
        /// Loaded on the first Migrate call, not at construction, and then kept for the life of
        /// this instance. A configuration change after that first load is not picked up by the same
        /// instance.
        /// </summary>
        private readonly Lazy<TrackingPatientFieldConfigurationSet> _lazyTrackingFieldConfiguration;

        #endregion

        #region Ctor

        /// <summary>
        /// The date provider is stored directly, but the loader is kept only as a delegate to its
        /// GetCustomizedOrDefault method inside the Lazy. Building the service therefore loads
        /// nothing, and any error from loading is raised by the first Migrate call that reads the
        /// configuration. A Lazy in its default thread-safe mode also caches an exception thrown by
        /// its factory, so after a failed first load every later Migrate call on this instance
        /// rethrows that same exception.
        /// </summary>
        public ExtendTrackingPatientInformationMigrationService(IProvideDateTimeInformation dateTimeProviderService,
                                                                ILoadTrackingPatientFieldConfigurationSetService loadTrackingFieldConfigurationSetService)
        {
            // The throw expression checks and stores in one step. A null provider has to be
            // refused here because MigrateField calls IsLarger on it, with no null check, whenever
            // two present values differ.
            _dateTimeProviderService = dateTimeProviderService ?? throw new ArgumentNullException(nameof(dateTimeProviderService));

            // Checked on its own line because the argument is not stored in a field; it is only
            // used to build the Lazy below, and this check makes a null loader fail at
            // construction with its parameter name.
            if (loadTrackingFieldConfigurationSetService == null) throw new ArgumentNullException(nameof(loadTrackingFieldConfigurationSetService));
            // A Lazy built from a delegate uses thread-safe execution-and-publication mode by
            // default, so GetCustomizedOrDefault runs at most once even under concurrent first
            // access.
            _lazyTrackingFieldConfiguration = new Lazy<TrackingPatientFieldConfigurationSet>(loadTrackingFieldConfigurationSetService.GetCustomizedOrDefault);
        }

        #endregion

        #region Implementation of IMigrateTrackingPatientService

        /// <summary>
        /// The incoming record is only read. Missing parts of the stored record are created on it.
        /// Fields the configuration does not list, and configured fields with no case in the
        /// switch, are left unchanged.
        /// </summary>
        public MigrationResult<bool> Migrate(DtoPatientInformation existingDtoPatientInformation, DtoPatientInformation alienDtoPatientInformationService)
        {
            // Only the outer object is required. The stored record may lack any of the seven parts
            // handled here, and Migrate creates those below; it does so only once the
            // configuration check passes.
            if (existingDtoPatientInformation == null) throw new ArgumentNullException(nameof(existingDtoPatientInformation));

            // After this check, a null part in the incoming record cannot throw, because every
            // read from it goes through null-conditional access. A null part only yields null
            // incoming values, which keep the stored ones.
            if (alienDtoPatientInformationService == null) throw new ArgumentNullException(nameof(alienDtoPatientInformationService));

            // A new result for each call, so nothing from an earlier merge carries over. It is
            // handed to every MigrateField call below, which is the only place its Result is set,
            // and only ever to true.
            var result = new MigrationResult<bool>();

            // A null or empty configuration returns before any placeholder parts are attached. The
            // stored record then stays exactly as passed in, and the result keeps its initial
            // value.
            if (!(_lazyTrackingFieldConfiguration.Value?.FieldConfigurations?.Any() ?? false)) return result;

            // Each missing part of the stored record gets a new empty instance so the switch below
            // can assign into it without null checks. Only the stored side is filled in; the
            // incoming side is read through null-conditional access instead. An empty part created
            // here stays attached even if no field ends up written to it.
            if (existingDtoPatientInformation.Patient == null)            existingDtoPatientInformation.Patient            = EnsureExistenceOfTargetPatient(existingDtoPatientInformation.Patient);
            // The patient's contact and its address are separate parts, so either one can be
            // created here while the other already exists. The helper gives each null part its own
            // new object.
            if (existingDtoPatientInformation.PatientContact == null)     existingDtoPatientInformation.PatientContact     = EnsureExistenceOfTargetContact(existingDtoPatientInformation.PatientContact);
            // Filled in whenever it is null, even if the configuration lists no address field.
            // After any call that passes the configuration check, the caller sees a non-null
            // PatientContactAddress.
            if (existingDtoPatientInformation.PatientContactAddress == null) existingDtoPatientInformation.PatientContactAddress = EnsureExistenceOfTargetAddress(existingDtoPatientInformation.PatientContactAddress);
            // Mother parts are added even when no mother field is configured or the incoming
            // record has no mother. A stored record can therefore come back with empty mother
            // parts it did not have before, so after this call a null test on MotherContact no
            // longer shows whether the stored record had a mother.
            if (existingDtoPatientInformation.MotherContact == null)      existingDtoPatientInformation.MotherContact      = EnsureExistenceOfTargetContact(existingDtoPatientInformation.MotherContact);
            // Created separately from MotherContact because the mother's contact and address are
            // merged by different cases. Either one can be filled while the other stays empty.
            if (existingDtoPatientInformation.MotherContactAddress == null)  existingDtoPatientInformation.MotherContactAddress  = EnsureExistenceOfTargetAddress(existingDtoPatientInformation.MotherContactAddress);
            // Works the same way as the mother parts. The caregiver contact is created whatever
            // fields are configured, and nothing here removes it again if it stays empty.
            if (existingDtoPatientInformation.CaregiverContact == null)   existingDtoPatientInformation.CaregiverContact   = EnsureExistenceOfTargetContact(existingDtoPatientInformation.CaregiverContact);
            // This is the last placeholder step. All seven parts of the stored record are non-null
            // from here on, and every case in the switch depends on that, because none of them
            // checks the stored side for null.
            if (existingDtoPatientInformation.CaregiverContactAddress == null) existingDtoPatientInformation.CaregiverContactAddress = EnsureExistenceOfTargetAddress(existingDtoPatientInformation.CaregiverContactAddress);

            // Must run after the Patient placeholder is created, because a record that arrived
            // without a Patient part would otherwise fail here. Note that the stored side uses
            // Modified while the incoming side uses Created.
            _existingDtoPatientInformationModificationDate = existingDtoPatientInformation.Patient.Modified;
            // Null when the incoming record has no Patient part.
            _alienDtoPatientInformationModificationDate    = alienDtoPatientInformationService.Patient?.Created;


            // Works on a list snapshot of the configuration. If a field number appears twice, it
            // is merged twice. After the first pass the two values are already equal, so the
            // second pass changes nothing.
            foreach (var tpfc in _lazyTrackingFieldConfiguration.Value?.FieldConfigurations?.ToList() ?? new List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>())
            {
                // Null entries in the configuration are skipped instead of failing the whole
                // merge.
                if (tpfc == null) continue;

                // Each case reads the stored value and the incoming value for one field and writes
                // back whatever MigrateField returns. If the field was not changed, the stored
                // value is written back to itself.
                switch (tpfc.FieldNumber)
                {
                    /// Patient
                    case PatientFieldNumber.PatientRecordNumber:     existingDtoPatientInformation.Patient.PatientRecordNumber = MigrateField(existingDtoPatientInformation.Patient.PatientRecordNumber, alienDtoPatientInformationService?.Patient?.PatientRecordNumber, result); break;
                    // Every case below follows the same pattern: the stored part is never null by
                    // this point, and the incoming part may be null, which gives a null incoming
                    // value that keeps the stored one.
                    case PatientFieldNumber.PatientBirthOrder:              existingDtoPatientInformation.Patient.BirthOrder          = MigrateField(existingDtoPatientInformation.Patient.BirthOrder,          alienDtoPatientInformationService?.Patient?.BirthOrder, result);              break;
                    // MigrateField's type parameter is inferred from the two arguments. The
                    // property's own type therefore decides which branch applies: a string
                    // property gets the blank check, and any other type gets the null check.
                    case PatientFieldNumber.PatientHospitalId:              existingDtoPatientInformation.Patient.HospitalId          = MigrateField(existingDtoPatientInformation.Patient.HospitalId,          alienDtoPatientInformationService?.Patient?.HospitalId, result);              break;
                    // No case can clear a stored value. A null incoming value, or a blank one for
                    // strings, always returns the stored value. If this timestamp is nullable, a
                    // stored null takes any incoming value without the date check, but a stored
                    // timestamp is never set back to null by this merge.
                    case PatientFieldNumber.PatientDischargeTimeStamp:      existingDtoPatientInformation.Patient.DischargeTimeStamp  = MigrateField(existingDtoPatientInformation.Patient.DischargeTimeStamp,  alienDtoPatientInformationService?.Patient?.DischargeTimeStamp, result);          break;
                    case PatientFieldNumber.PatientDeceasedTimeStamp:       existingDtoPatientInformation.Patient.DeceasedTimeStamp   = MigrateField(existingDtoPatientInformation.Patient.DeceasedTimeStamp,   alienDtoPatientInformationService?.Patient?.DeceasedTimeStamp, result);           break;
                    // If this property is a non-nullable type such as an int or an enum, its
                    // default value is not treated as missing. An incoming 0 can replace a stored
                    // 3 when the date check allows it, and a stored 0 is only replaced through
                    // that same date check.
                    case PatientFieldNumber.PatientNicuStatus:              existingDtoPatientInformation.Patient.NicuStatus          = MigrateField(existingDtoPatientInformation.Patient.NicuStatus,          alienDtoPatientInformationService?.Patient?.NicuStatus, result);              break;
                    // The consent fields have one case each. The configuration can therefore merge
                    // one consent while the others keep their stored values.
                    case PatientFieldNumber.PatientConsentState:            existingDtoPatientInformation.Patient.ConsentState        = MigrateField(existingDtoPatientInformation.Patient.ConsentState,        alienDtoPatientInformationService?.Patient?.ConsentState, result);            break;
                    case PatientFieldNumber.PatientScreeningConsent:        existingDtoPatientInformation.Patient.ScreeningConsent    = MigrateField(existingDtoPatientInformation.Patient.ScreeningConsent,    alienDtoPatientInformationService?.Patient?.ScreeningConsent, result);        break;
                    case PatientFieldNumber.PatientTrackingConsent:         existingDtoPatientInformation.Patient.TrackingConsent     = MigrateField(existingDtoPatientInformation.Patient.TrackingConsent,     alienDtoPatientInformationService?.Patient?.TrackingConsent, result);         break;
                    // Physician and PhysicianId are merged independently. If only one of them is
                    // configured, or only one differs and passes the date check, the stored record
                    // can hold a name from one record and an id from the other.
                    case PatientFieldNumber.PatientPhysician:               existingDtoPatientInformation.Patient.Physician           = MigrateField(existingDtoPatientInformation.Patient.Physician,           alienDtoPatientInformationService?.Patient?.Physician, result);               break;
                    case PatientFieldNumber.PatientPhysicianId:             existingDtoPatientInformation.Patient.PhysicianId         = MigrateField(existingDtoPatientInformation.Patient.PhysicianId,         alienDtoPatientInformationService?.Patient?.PhysicianId, result);             break;
                    // The audiologist name and id follow the same rule as the physician pair: each
                    // is merged on its own, so the two can end up coming from different records.
                    case PatientFieldNumber.PatientAudiologist:             existingDtoPatientInformation.Patient.Audiologist         = MigrateField(existingDtoPatientInformation.Patient.Audiologist,         alienDtoPatientInformationService?.Patient?.Audiologist, result);             break;
                    case PatientFieldNumber.PatientAudiologistId:           existingDtoPatientInformation.Patient.AudiologistId       = MigrateField(existingDtoPatientInformation.Patient.AudiologistId,       alienDtoPatientInformationService?.Patient?.AudiologistId, result);           break;
                    case PatientFieldNumber.PatientNurseryTypeId:             existingDtoPatientInformation.Patient.NurseryTypeId       = MigrateField(existingDtoPatientInformation.Patient.NurseryTypeId,       alienDtoPatientInformationService?.Patient?.NurseryTypeId, result);           break;
                    case PatientFieldNumber.PatientRaceTypeId:                existingDtoPatientInformation.Patient.RaceTypeId          = MigrateField(existingDtoPatientInformation.Patient.RaceTypeId,          alienDtoPatientInformationService?.Patient?.RaceTypeId, result);              break;
                    // If this is a string, the equality check is ordinal and case-sensitive. A
                    // stored "aspirin" and an incoming "Aspirin" count as different and go to the
                    // date check, and so does a value that differs only by a trailing space.
                    case PatientFieldNumber.PatientMedication:              existingDtoPatientInformation.Patient.Medication          = MigrateField(existingDtoPatientInformation.Patient.Medication,          alienDtoPatientInformationService?.Patient?.Medication, result);              break;
                    // Birth site, birth facility and birth location type are three separate cases.
                    // Configuring one of them merges only that one.
                    case PatientFieldNumber.PatientBirthSiteId:               existingDtoPatientInformation.Patient.BirthSiteId         = MigrateField(existingDtoPatientInformation.Patient.BirthSiteId,         alienDtoPatientInformationService?.Patient?.BirthSiteId, result);             break;
                    case PatientFieldNumber.PatientBirthFacilityId:           existingDtoPatientInformation.Patient.BirthFacilityId     = MigrateField(existingDtoPatientInformation.Patient.BirthFacilityId,     alienDtoPatientInformationService?.Patient?.BirthFacilityId, result);         break;
                    case PatientFieldNumber.PatientBirthLocationTypeId:       existingDtoPatientInformation.Patient.BirthLocationTypeId = MigrateField(existingDtoPatientInformation.Patient.BirthLocationTypeId, alienDtoPatientInformationService?.Patient?.BirthLocationTypeId, result);     break;
                    case PatientFieldNumber.PatientGestationalAge:          existingDtoPatientInformation.Patient.GestationalAge      = MigrateField(existingDtoPatientInformation.Patient.GestationalAge,      alienDtoPatientInformationService?.Patient?.GestationalAge, result);          break;
                    case PatientFieldNumber.PatientAudiologyReferral:       existingDtoPatientInformation.Patient.AudiologyReferral   = MigrateField(existingDtoPatientInformation.Patient.AudiologyReferral,   alienDtoPatientInformationService?.Patient?.AudiologyReferral, result);       break;
                    case PatientFieldNumber.PatientReferralTo:              existingDtoPatientInformation.Patient.ReferralTo          = MigrateField(existingDtoPatientInformation.Patient.ReferralTo,          alienDtoPatientInformationService?.Patient?.ReferralTo, result);              break;
                    case PatientFieldNumber.PatientReferralFrom:            existingDtoPatientInformation.Patient.ReferralFrom        = MigrateField(existingDtoPatientInformation.Patient.ReferralFrom,        alienDtoPatientInformationService?.Patient?.ReferralFrom, result);            break;
                    // The field number is PatientReferralDate, but the property written is
                    // ReferralTimeStamp. A search by one name will not find the other.
                    case PatientFieldNumber.PatientReferralDate:       existingDtoPatientInformation.Patient.ReferralTimeStamp   = MigrateField(existingDtoPatientInformation.Patient.ReferralTimeStamp,   alienDtoPatientInformationService?.Patient?.ReferralTimeStamp, result);       break;
                    // This referral phone is a Patient property and is merged apart from the phone
                    // numbers in any of the address parts.
                    case PatientFieldNumber.PatientReferralPhone:           existingDtoPatientInformation.Patient.ReferralPhone       = MigrateField(existingDtoPatientInformation.Patient.ReferralPhone,       alienDtoPatientInformationService?.Patient?.ReferralPhone, result);           break;

                    /// PatientContact
                    case PatientFieldNumber.PatientContactTitle:                     existingDtoPatientInformation.PatientContact.Title                     = MigrateField(existingDtoPatientInformation.PatientContact.Title,                     alienDtoPatientInformationService?.PatientContact?.Title, result);                     break;
                    // The field number says LastName, but the property is Surname, and the
                    // FirstName field numbers below write Forename1 and Forename2. The enum names
                    // and the property names do not match one to one.
                    case PatientFieldNumber.PatientContactLastName:                   existingDtoPatientInformation.PatientContact.Surname                   = MigrateField(existingDtoPatientInformation.PatientContact.Surname,                   alienDtoPatientInformationService?.PatientContact?.Surname, result);                   break;
                    case PatientFieldNumber.PatientContactFirstName1:                 existingDtoPatientInformation.PatientContact.Forename1                 = MigrateField(existingDtoPatientInformation.PatientContact.Forename1,                 alienDtoPatientInformationService?.PatientContact?.Forename1, result);                 break;
                    case PatientFieldNumber.PatientContactFirstName2:                 existingDtoPatientInformation.PatientContact.Forename2                 = MigrateField(existingDtoPatientInformation.PatientContact.Forename2,                 alienDtoPatientInformationService?.PatientContact?.Forename2, result);                 break;
                    // DateOfBirth and CalculatedDateOfBirth are separate field numbers. Merging
                    // one never touches the other, so the two can disagree after a merge.
                    case PatientFieldNumber.PatientContactDateOfBirth:               existingDtoPatientInformation.PatientContact.DateOfBirth               = MigrateField(existingDtoPatientInformation.PatientContact.DateOfBirth,               alienDtoPatientInformationService?.PatientContact?.DateOfBirth, result);               break;
                    case PatientFieldNumber.PatientContactInitial:                   existingDtoPatientInformation.PatientContact.Initial                   = MigrateField(existingDtoPatientInformation.PatientContact.Initial,                   alienDtoPatientInformationService?.PatientContact?.Initial, result);                   break;
                    case PatientFieldNumber.PatientContactAlsoKnownAs:               existingDtoPatientInformation.PatientContact.AlsoKnownAs               = MigrateField(existingDtoPatientInformation.PatientContact.AlsoKnownAs,               alienDtoPatientInformationService?.PatientContact?.AlsoKnownAs, result);               break;
                    case PatientFieldNumber.PatientContactCalculatedDateOfBirth:     existingDtoPatientInformation.PatientContact.CalculatedDateOfBirth     = MigrateField(existingDtoPatientInformation.PatientContact.CalculatedDateOfBirth,     alienDtoPatientInformationService?.PatientContact?.CalculatedDateOfBirth, result);     break;
                    // Gender is merged like every other field. A blank or null incoming gender
                    // keeps the stored value, and a differing present gender replaces it only
                    // through the date check.
                    case PatientFieldNumber.PatientContactGender:                    existingDtoPatientInformation.PatientContact.Gender                    = MigrateField(existingDtoPatientInformation.PatientContact.Gender,                    alienDtoPatientInformationService?.PatientContact?.Gender, result);                    break;
                    case PatientFieldNumber.PatientContactHeight:                    existingDtoPatientInformation.PatientContact.Height                    = MigrateField(existingDtoPatientInformation.PatientContact.Height,                    alienDtoPatientInformationService?.PatientContact?.Height, result);                    break;
                    case PatientFieldNumber.PatientContactWeight:                    existingDtoPatientInformation.PatientContact.Weight                    = MigrateField(existingDtoPatientInformation.PatientContact.Weight,                    alienDtoPatientInformationService?.PatientContact?.Weight, result);                    break;
                    case PatientFieldNumber.PatientContactBirthLocation:             existingDtoPatientInformation.PatientContact.BirthLocation             = MigrateField(existingDtoPatientInformation.PatientContact.BirthLocation,             alienDtoPatientInformationService?.PatientContact?.BirthLocation, result);             break;
                    case PatientFieldNumber.PatientContactLanguageCode:              existingDtoPatientInformation.PatientContact.LanguageCode              = MigrateField(existingDtoPatientInformation.PatientContact.LanguageCode,              alienDtoPatientInformationService?.PatientContact?.LanguageCode, result);              break;
                    case PatientFieldNumber.PatientContactNationalityCode:           existingDtoPatientInformation.PatientContact.NationalityCode           = MigrateField(existingDtoPatientInformation.PatientContact.NationalityCode,           alienDtoPatientInformationService?.PatientContact?.NationalityCode, result);           break;
                    // If this is a string, two values that differ only in formatting, such as one
                    // with dashes and one without, are not equal. A stored value that is present
                    // is then replaced only when the date check allows it.
                    case PatientFieldNumber.PatientContactSocialSecurityNumber:      existingDtoPatientInformation.PatientContact.SocialSecurityNumber      = MigrateField(existingDtoPatientInformation.PatientContact.SocialSecurityNumber,      alienDtoPatientInformationService?.PatientContact?.SocialSecurityNumber, result);      break;
                    // The contact's EMail1 and EMail2 are different properties from the Email on
                    // the contact's address. Configuring one of these field numbers does not merge
                    // the other.
                    case PatientFieldNumber.PatientContactEMail1:                    existingDtoPatientInformation.PatientContact.EMail1                    = MigrateField(existingDtoPatientInformation.PatientContact.EMail1,                    alienDtoPatientInformationService?.PatientContact?.EMail1, result);                    break;
                    case PatientFieldNumber.PatientContactEMail2:                    existingDtoPatientInformation.PatientContact.EMail2                    = MigrateField(existingDtoPatientInformation.PatientContact.EMail2,                    alienDtoPatientInformationService?.PatientContact?.EMail2, result);                    break;
                    // The field numbers say FreeText, but the properties are spelled Freetext.
                    // Each of the ten free-text slots is a separate case and merges on its own.
                    case PatientFieldNumber.PatientContactFreeText1:                 existingDtoPatientInformation.PatientContact.Freetext1                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext1,                 alienDtoPatientInformationService?.PatientContact?.Freetext1, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText2:                 existingDtoPatientInformation.PatientContact.Freetext2                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext2,                 alienDtoPatientInformationService?.PatientContact?.Freetext2, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText3:                 existingDtoPatientInformation.PatientContact.Freetext3                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext3,                 alienDtoPatientInformationService?.PatientContact?.Freetext3, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText4:                 existingDtoPatientInformation.PatientContact.Freetext4                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext4,                 alienDtoPatientInformationService?.PatientContact?.Freetext4, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText5:                 existingDtoPatientInformation.PatientContact.Freetext5                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext5,                 alienDtoPatientInformationService?.PatientContact?.Freetext5, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText6:                 existingDtoPatientInformation.PatientContact.Freetext6                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext6,                 alienDtoPatientInformationService?.PatientContact?.Freetext6, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText7:                 existingDtoPatientInformation.PatientContact.Freetext7                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext7,                 alienDtoPatientInformationService?.PatientContact?.Freetext7, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText8:                 existingDtoPatientInformation.PatientContact.Freetext8                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext8,                 alienDtoPatientInformationService?.PatientContact?.Freetext8, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText9:                 existingDtoPatientInformation.PatientContact.Freetext9                 = MigrateField(existingDtoPatientInformation.PatientContact.Freetext9,                 alienDtoPatientInformationService?.PatientContact?.Freetext9, result);                 break;
                    case PatientFieldNumber.PatientContactFreeText10:                existingDtoPatientInformation.PatientContact.Freetext10                = MigrateField(existingDtoPatientInformation.PatientContact.Freetext10,                alienDtoPatientInformationService?.PatientContact?.Freetext10, result);                break;
                    // The field number is spelled Organization and the property Organisation. The
                    // same split appears in the mother and caregiver cases.
                    case PatientFieldNumber.PatientContactOrganization:              existingDtoPatientInformation.PatientContact.Organisation              = MigrateField(existingDtoPatientInformation.PatientContact.Organisation,              alienDtoPatientInformationService?.PatientContact?.Organisation, result);              break;

                    /// PatientContactAddress
                    case PatientFieldNumber.PatientContactPrimaryAddressAddress1:                  existingDtoPatientInformation.PatientContactAddress.Address1           = MigrateField(existingDtoPatientInformation.PatientContactAddress.Address1, alienDtoPatientInformationService?.PatientContactAddress?.Address1, result);           break;
                    // Each address line is merged on its own. If the incoming Address1 is present
                    // and the incoming Address2 is blank, the stored address can end up with the
                    // incoming first line and its own second line.
                    case PatientFieldNumber.PatientContactPrimaryAddressAddress2:                  existingDtoPatientInformation.PatientContactAddress.Address2           = MigrateField(existingDtoPatientInformation.PatientContactAddress.Address2, alienDtoPatientInformationService?.PatientContactAddress?.Address2, result);           break;
                    case PatientFieldNumber.PatientContactPrimaryAddressZip:                       existingDtoPatientInformation.PatientContactAddress.Zip                = MigrateField(existingDtoPatientInformation.PatientContactAddress.Zip,      alienDtoPatientInformationService?.PatientContactAddress?.Zip, result);                break;
                    // City and Zip are independent cases, so the stored address can combine a zip
                    // from one record with a city from the other when only one of them is
                    // configured or taken.
                    case PatientFieldNumber.PatientContactPrimaryAddressCity:                      existingDtoPatientInformation.PatientContactAddress.City               = MigrateField(existingDtoPatientInformation.PatientContactAddress.City,     alienDtoPatientInformationService?.PatientContactAddress?.City, result);               break;
                    case PatientFieldNumber.PatientContactPrimaryAddressState:                     existingDtoPatientInformation.PatientContactAddress.State              = MigrateField(existingDtoPatientInformation.PatientContactAddress.State,    alienDtoPatientInformationService?.PatientContactAddress?.State, result);              break;
                    case PatientFieldNumber.PatientContactPrimaryAddressPhone:       existingDtoPatientInformation.PatientContactAddress.Phone              = MigrateField(existingDtoPatientInformation.PatientContactAddress.Phone,    alienDtoPatientInformationService?.PatientContactAddress?.Phone, result);              break;
                    case PatientFieldNumber.PatientContactPrimaryAddressCellPhone:   existingDtoPatientInformation.PatientContactAddress.CellPhone          = MigrateField(existingDtoPatientInformation.PatientContactAddress.CellPhone, alienDtoPatientInformationService?.PatientContactAddress?.CellPhone, result);          break;
                    case PatientFieldNumber.PatientContactPrimaryAddressFax:         existingDtoPatientInformation.PatientContactAddress.Fax                = MigrateField(existingDtoPatientInformation.PatientContactAddress.Fax,      alienDtoPatientInformationService?.PatientContactAddress?.Fax, result);                break;
                    case PatientFieldNumber.PatientContactPrimaryAddressEmail:       existingDtoPatientInformation.PatientContactAddress.Email              = MigrateField(existingDtoPatientInformation.PatientContactAddress.Email,    alienDtoPatientInformationService?.PatientContactAddress?.Email, result);              break;
                    // If Comment is a string, a whitespace-only incoming comment never replaces a
                    // stored one, while any non-blank incoming comment fills a blank stored
                    // comment with no date check.
                    case PatientFieldNumber.PatientContactPrimaryAddressComment:                   existingDtoPatientInformation.PatientContactAddress.Comment            = MigrateField(existingDtoPatientInformation.PatientContactAddress.Comment,  alienDtoPatientInformationService?.PatientContactAddress?.Comment, result);            break;

                    /// Mother
                    case PatientFieldNumber.MotherContactTitle:              existingDtoPatientInformation.MotherContact.Title               = MigrateField(existingDtoPatientInformation.MotherContact.Title,              alienDtoPatientInformationService?.MotherContact?.Title, result);              break;
                    // Mother cases read only from the incoming MotherContact. A surname in the
                    // incoming patient contact never fills a mother field, even when the incoming
                    // mother part is null.
                    case PatientFieldNumber.MotherContactLastName:            existingDtoPatientInformation.MotherContact.Surname             = MigrateField(existingDtoPatientInformation.MotherContact.Surname,            alienDtoPatientInformationService?.MotherContact?.Surname, result);            break;
                    case PatientFieldNumber.MotherContactFirstName1:          existingDtoPatientInformation.MotherContact.Forename1           = MigrateField(existingDtoPatientInformation.MotherContact.Forename1,          alienDtoPatientInformationService?.MotherContact?.Forename1, result);          break;
                    case PatientFieldNumber.MotherContactFirstName2:          existingDtoPatientInformation.MotherContact.Forename2           = MigrateField(existingDtoPatientInformation.MotherContact.Forename2,          alienDtoPatientInformationService?.MotherContact?.Forename2, result);          break;
                    case PatientFieldNumber.MotherContactInitial:            existingDtoPatientInformation.MotherContact.Initial             = MigrateField(existingDtoPatientInformation.MotherContact.Initial,            alienDtoPatientInformationService?.MotherContact?.Initial, result);            break;
                    case PatientFieldNumber.MotherContactAlsoKnownAs:        existingDtoPatientInformation.MotherContact.AlsoKnownAs         = MigrateField(existingDtoPatientInformation.MotherContact.AlsoKnownAs,        alienDtoPatientInformationService?.MotherContact?.AlsoKnownAs, result);        break;                                      
                    // If the mother's date of birth is a DateTime value, two values on the same
                    // day with different times of day are not equal and go through the date check.
                    case PatientFieldNumber.MotherContactDateOfBirth:        existingDtoPatientInformation.MotherContact.DateOfBirth         = MigrateField(existingDtoPatientInformation.MotherContact.DateOfBirth,        alienDtoPatientInformationService?.MotherContact?.DateOfBirth, result);        break;
                    // ExternalIdentifier follows the usual pattern. An identifier that is already
                    // stored is replaced by a differing incoming one only when IsLarger returns
                    // false.
                    case PatientFieldNumber.MotherContactExternalIdentifier: existingDtoPatientInformation.MotherContact.ExternalIdentifier  = MigrateField(existingDtoPatientInformation.MotherContact.ExternalIdentifier, alienDtoPatientInformationService?.MotherContact?.ExternalIdentifier, result); break;
                    // Same pattern as the other mother fields, split over two lines.
                    case PatientFieldNumber.MotherContactSocialSecurityNumber:
                                                                      existingDtoPatientInformation.MotherContact.SocialSecurityNumber = MigrateField(existingDtoPatientInformation.MotherContact.SocialSecurityNumber, alienDtoPatientInformationService?.MotherContact?.SocialSecurityNumber, result); break;
                    // This writes the mother's own EMail1, not the email on the mother's address,
                    // which has its own case further down.
                    case PatientFieldNumber.MotherContactEMail1:             existingDtoPatientInformation.MotherContact.EMail1              = MigrateField(existingDtoPatientInformation.MotherContact.EMail1,             alienDtoPatientInformationService?.MotherContact?.EMail1, result);             break;
                    case PatientFieldNumber.MotherContactEMail2:             existingDtoPatientInformation.MotherContact.EMail2              = MigrateField(existingDtoPatientInformation.MotherContact.EMail2,             alienDtoPatientInformationService?.MotherContact?.EMail2, result);             break;
                    case PatientFieldNumber.MotherContactFreeText1:          existingDtoPatientInformation.MotherContact.Freetext1           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext1,          alienDtoPatientInformationService?.MotherContact?.Freetext1, result);          break;
                    case PatientFieldNumber.MotherContactFreeText2:          existingDtoPatientInformation.MotherContact.Freetext2           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext2,          alienDtoPatientInformationService?.MotherContact?.Freetext2, result);          break;
                    case PatientFieldNumber.MotherContactFreeText3:          existingDtoPatientInformation.MotherContact.Freetext3           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext3,          alienDtoPatientInformationService?.MotherContact?.Freetext3, result);          break;
                    case PatientFieldNumber.MotherContactFreeText4:          existingDtoPatientInformation.MotherContact.Freetext4           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext4,          alienDtoPatientInformationService?.MotherContact?.Freetext4, result);          break;
                    case PatientFieldNumber.MotherContactFreeText5:          existingDtoPatientInformation.MotherContact.Freetext5           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext5,          alienDtoPatientInformationService?.MotherContact?.Freetext5, result);          break;
                    case PatientFieldNumber.MotherContactFreeText6:          existingDtoPatientInformation.MotherContact.Freetext6           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext6,          alienDtoPatientInformationService?.MotherContact?.Freetext6, result);          break;
                    case PatientFieldNumber.MotherContactFreeText7:          existingDtoPatientInformation.MotherContact.Freetext7           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext7,          alienDtoPatientInformationService?.MotherContact?.Freetext7, result);          break;
                    case PatientFieldNumber.MotherContactFreeText8:          existingDtoPatientInformation.MotherContact.Freetext8           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext8,          alienDtoPatientInformationService?.MotherContact?.Freetext8, result);          break;
                    case PatientFieldNumber.MotherContactFreeText9:          existingDtoPatientInformation.MotherContact.Freetext9           = MigrateField(existingDtoPatientInformation.MotherContact.Freetext9,          alienDtoPatientInformationService?.MotherContact?.Freetext9, result);          break;
                    case PatientFieldNumber.MotherContactFreeText10:         existingDtoPatientInformation.MotherContact.Freetext10          = MigrateField(existingDtoPatientInformation.MotherContact.Freetext10,         alienDtoPatientInformationService?.MotherContact?.Freetext10, result);         break;
                    // The mother's organisation is merged independently of the patient contact's
                    // organisation, even if both records hold the same text in both places.
                    case PatientFieldNumber.MotherContactOrganization:       existingDtoPatientInformation.MotherContact.Organisation        = MigrateField(existingDtoPatientInformation.MotherContact.Organisation,       alienDtoPatientInformationService?.MotherContact?.Organisation, result);       break;

                    /// Mother Address
                    case PatientFieldNumber.MotherContactPrimaryAddressAddress1:          existingDtoPatientInformation.MotherContactAddress.Address1 = MigrateField(existingDtoPatientInformation.MotherContactAddress.Address1, alienDtoPatientInformationService?.MotherContactAddress?.Address1, result); break;
                    // Writes into the mother address object, which is separate from the patient's
                    // address object, so changes here never show up in PatientContactAddress.
                    case PatientFieldNumber.MotherContactPrimaryAddressAddress2:          existingDtoPatientInformation.MotherContactAddress.Address2 = MigrateField(existingDtoPatientInformation.MotherContactAddress.Address2, alienDtoPatientInformationService?.MotherContactAddress?.Address2, result); break;
                    case PatientFieldNumber.MotherContactPrimaryAddressZip:        existingDtoPatientInformation.MotherContactAddress.Zip      = MigrateField(existingDtoPatientInformation.MotherContactAddress.Zip,      alienDtoPatientInformationService?.MotherContactAddress?.Zip, result);      break;
                    case PatientFieldNumber.MotherContactPrimaryAddressCity:       existingDtoPatientInformation.MotherContactAddress.City     = MigrateField(existingDtoPatientInformation.MotherContactAddress.City,     alienDtoPatientInformationService?.MotherContactAddress?.City, result);     break;
                    case PatientFieldNumber.MotherContactPrimaryAddressPhone:      existingDtoPatientInformation.MotherContactAddress.Phone    = MigrateField(existingDtoPatientInformation.MotherContactAddress.Phone,    alienDtoPatientInformationService?.MotherContactAddress?.Phone, result);    break;
                    case PatientFieldNumber.MotherContactPrimaryAddressCellPhone:  existingDtoPatientInformation.MotherContactAddress.CellPhone = MigrateField(existingDtoPatientInformation.MotherContactAddress.CellPhone, alienDtoPatientInformationService?.MotherContactAddress?.CellPhone, result); break;
                    case PatientFieldNumber.MotherContactPrimaryAddressFax:        existingDtoPatientInformation.MotherContactAddress.Fax      = MigrateField(existingDtoPatientInformation.MotherContactAddress.Fax,      alienDtoPatientInformationService?.MotherContactAddress?.Fax, result);      break;
                    case PatientFieldNumber.MotherContactPrimaryAddressEmail:      existingDtoPatientInformation.MotherContactAddress.Email    = MigrateField(existingDtoPatientInformation.MotherContactAddress.Email,    alienDtoPatientInformationService?.MotherContactAddress?.Email, result);    break;
                    case PatientFieldNumber.MotherContactPrimaryAddressComment:                  existingDtoPatientInformation.MotherContactAddress.Comment  = MigrateField(existingDtoPatientInformation.MotherContactAddress.Comment,  alienDtoPatientInformationService?.MotherContactAddress?.Comment, result);  break;

                    /// Caregiver Contact
                    case PatientFieldNumber.CaregiverContactTitle:                 existingDtoPatientInformation.CaregiverContact.Title               = MigrateField(existingDtoPatientInformation.CaregiverContact.Title,               alienDtoPatientInformationService?.CaregiverContact?.Title, result);               break;
                    // Caregiver cases mirror the mother cases and read only from the incoming
                    // CaregiverContact, so values never cross between the mother and caregiver
                    // parts.
                    case PatientFieldNumber.CaregiverContactLastName:               existingDtoPatientInformation.CaregiverContact.Surname             = MigrateField(existingDtoPatientInformation.CaregiverContact.Surname,             alienDtoPatientInformationService?.CaregiverContact?.Surname, result);             break;
                    case PatientFieldNumber.CaregiverContactFirstName1:             existingDtoPatientInformation.CaregiverContact.Forename1           = MigrateField(existingDtoPatientInformation.CaregiverContact.Forename1,           alienDtoPatientInformationService?.CaregiverContact?.Forename1, result);           break;
                    case PatientFieldNumber.CaregiverContactFirstName2:             existingDtoPatientInformation.CaregiverContact.Forename2           = MigrateField(existingDtoPatientInformation.CaregiverContact.Forename2,           alienDtoPatientInformationService?.CaregiverContact?.Forename2, result);           break;
                    case PatientFieldNumber.CaregiverContactInitial:               existingDtoPatientInformation.CaregiverContact.Initial             = MigrateField(existingDtoPatientInformation.CaregiverContact.Initial,             alienDtoPatientInformationService?.CaregiverContact?.Initial, result);             break;
                    case PatientFieldNumber.CaregiverContactAlsoKnownAs:           existingDtoPatientInformation.CaregiverContact.AlsoKnownAs         = MigrateField(existingDtoPatientInformation.CaregiverContact.AlsoKnownAs,         alienDtoPatientInformationService?.CaregiverContact?.AlsoKnownAs, result);         break;
                    case PatientFieldNumber.CaregiverContactDateOfBirth:           existingDtoPatientInformation.CaregiverContact.DateOfBirth         = MigrateField(existingDtoPatientInformation.CaregiverContact.DateOfBirth,         alienDtoPatientInformationService?.CaregiverContact?.DateOfBirth, result);         break;
                    case PatientFieldNumber.CaregiverContactExternalIdentifier:    existingDtoPatientInformation.CaregiverContact.ExternalIdentifier  = MigrateField(existingDtoPatientInformation.CaregiverContact.ExternalIdentifier,  alienDtoPatientInformationService?.CaregiverContact?.ExternalIdentifier, result);  break;
                    // Like the other present and differing values, a stored caregiver number is
                    // kept whenever IsLarger returns true, even if the incoming number differs.
                    case PatientFieldNumber.CaregiverContactSocialSecurityNumber:  existingDtoPatientInformation.CaregiverContact.SocialSecurityNumber = MigrateField(existingDtoPatientInformation.CaregiverContact.SocialSecurityNumber, alienDtoPatientInformationService?.CaregiverContact?.SocialSecurityNumber, result); break;
                    case PatientFieldNumber.CaregiverContactEMail1:                existingDtoPatientInformation.CaregiverContact.EMail1              = MigrateField(existingDtoPatientInformation.CaregiverContact.EMail1,              alienDtoPatientInformationService?.CaregiverContact?.EMail1, result);              break;
                    case PatientFieldNumber.CaregiverContactEMail2:                existingDtoPatientInformation.CaregiverContact.EMail2              = MigrateField(existingDtoPatientInformation.CaregiverContact.EMail2,              alienDtoPatientInformationService?.CaregiverContact?.EMail2, result);              break;
                    case PatientFieldNumber.CaregiverContactFreeText1:             existingDtoPatientInformation.CaregiverContact.Freetext1           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext1,           alienDtoPatientInformationService?.CaregiverContact?.Freetext1, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText2:             existingDtoPatientInformation.CaregiverContact.Freetext2           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext2,           alienDtoPatientInformationService?.CaregiverContact?.Freetext2, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText3:             existingDtoPatientInformation.CaregiverContact.Freetext3           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext3,           alienDtoPatientInformationService?.CaregiverContact?.Freetext3, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText4:             existingDtoPatientInformation.CaregiverContact.Freetext4           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext4,           alienDtoPatientInformationService?.CaregiverContact?.Freetext4, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText5:             existingDtoPatientInformation.CaregiverContact.Freetext5           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext5,           alienDtoPatientInformationService?.CaregiverContact?.Freetext5, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText6:             existingDtoPatientInformation.CaregiverContact.Freetext6           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext6,           alienDtoPatientInformationService?.CaregiverContact?.Freetext6, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText7:             existingDtoPatientInformation.CaregiverContact.Freetext7           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext7,           alienDtoPatientInformationService?.CaregiverContact?.Freetext7, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText8:             existingDtoPatientInformation.CaregiverContact.Freetext8           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext8,           alienDtoPatientInformationService?.CaregiverContact?.Freetext8, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText9:             existingDtoPatientInformation.CaregiverContact.Freetext9           = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext9,           alienDtoPatientInformationService?.CaregiverContact?.Freetext9, result);           break;
                    case PatientFieldNumber.CaregiverContactFreeText10:            existingDtoPatientInformation.CaregiverContact.Freetext10          = MigrateField(existingDtoPatientInformation.CaregiverContact.Freetext10,          alienDtoPatientInformationService?.CaregiverContact?.Freetext10, result);          break;
                    // The caregiver's organisation is merged like the patient's and the mother's,
                    // but into the caregiver contact object.
                    case PatientFieldNumber.CaregiverContactOrganization:          existingDtoPatientInformation.CaregiverContact.Organisation        = MigrateField(existingDtoPatientInformation.CaregiverContact.Organisation,        alienDtoPatientInformationService?.CaregiverContact?.Organisation, result);        break;

                    /// Caregiver Address
                    case PatientFieldNumber.CaregiverContactPrimaryAddressAddress1:           existingDtoPatientInformation.CaregiverContactAddress.Address1 = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.Address1, alienDtoPatientInformationService?.CaregiverContactAddress?.Address1, result); break;
                    // Caregiver address lines merge one by one, as the patient's do, so the stored
                    // caregiver address can mix lines taken from both records.
                    case PatientFieldNumber.CaregiverContactPrimaryAddressAddress2:           existingDtoPatientInformation.CaregiverContactAddress.Address2 = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.Address2, alienDtoPatientInformationService?.CaregiverContactAddress?.Address2, result); break;
                    case PatientFieldNumber.CaregiverContactPrimaryAddressZip:         existingDtoPatientInformation.CaregiverContactAddress.Zip      = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.Zip,      alienDtoPatientInformationService?.CaregiverContactAddress?.Zip, result);      break;
                    case PatientFieldNumber.CaregiverContactPrimaryAddressCity:        existingDtoPatientInformation.CaregiverContactAddress.City     = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.City,     alienDtoPatientInformationService?.CaregiverContactAddress?.City, result);     break;
                    case PatientFieldNumber.CaregiverContactPrimaryAddressPhone:       existingDtoPatientInformation.CaregiverContactAddress.Phone    = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.Phone,    alienDtoPatientInformationService?.CaregiverContactAddress?.Phone, result);    break;
                    case PatientFieldNumber.CaregiverContactPrimaryAddressCellPhone:   existingDtoPatientInformation.CaregiverContactAddress.CellPhone = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.CellPhone, alienDtoPatientInformationService?.CaregiverContactAddress?.CellPhone, result); break;
                    case PatientFieldNumber.CaregiverContactPrimaryAddressFax:         existingDtoPatientInformation.CaregiverContactAddress.Fax      = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.Fax,      alienDtoPatientInformationService?.CaregiverContactAddress?.Fax, result);      break;
                    case PatientFieldNumber.CaregiverContactPrimaryAddressEmail:       existingDtoPatientInformation.CaregiverContactAddress.Email    = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.Email,    alienDtoPatientInformationService?.CaregiverContactAddress?.Email, result);    break;
                    // This is the last case. All configured fields share the one pair of dates
                    // captured before the loop, so every differing field in a call is judged
                    // against the same dates.
                    case PatientFieldNumber.CaregiverContactPrimaryAddressComment:     existingDtoPatientInformation.CaregiverContactAddress.Comment  = MigrateField(existingDtoPatientInformation.CaregiverContactAddress.Comment,  alienDtoPatientInformationService?.CaregiverContactAddress?.Comment, result);  break;
                }
            }

            // The result is only ever set to true inside MigrateField. If nothing changed, it
            // keeps the value it was created with.
            return result;
        }

        #endregion

        #region Private

        /// <summary>
        /// Decides which value a single field should hold after the merge, and sets
        /// migrationResult.Result to true whenever the incoming value is taken. Strings are checked
        /// for blank values; other types are checked for null. For values that are present and
        /// differ, the outcome depends on the two record dates stored in the fields above.
        /// </summary>
        private T MigrateField<T>(T existingField, T alienField, MigrationResult<bool> migrationResult)
        {
            // Strings need their own branch because a blank or whitespace-only string counts as
            // empty here, not just null.
            if (typeof(T) == typeof(string))
            {
                // The typeof check guarantees that T is string here, so this cast only exposes the
                // value to the string helpers: null stays null, and a non-null value comes through
                // unchanged.
                var existingStringValue = existingField as string;
                // Read only for the blank checks. The value returned further down is alienField in
                // its generic type, so no cast back to T is needed.
                var alienStringValue    = alienField   as string;

                // A blank incoming string never overwrites the stored one. For example, a stored
                // "Smith" with an incoming "  " stays "Smith", and no change is reported.
                if (string.IsNullOrWhiteSpace(alienStringValue)) return existingField;

                // A blank stored string takes a non-blank incoming string no matter what the
                // record dates are. For example, a stored "" with an incoming "Smith" becomes
                // "Smith" and the result is set to true.
                if (string.IsNullOrWhiteSpace(existingStringValue))
                {
                    if (!string.IsNullOrWhiteSpace(alienStringValue))
                    {
                        // Once set, the flag is not cleared again in this call. One string taken
                        // into a blank stored field is therefore enough for Migrate to report a
                        // change.
                        migrationResult.Result = true;
                    }
                    // Returns the incoming value as given, including any leading or trailing
                    // spaces. Only whitespace-only strings count as blank; surrounding spaces are
                    // not trimmed.
                    return alienField;
                }
            }
            else
            {
                // For a non-nullable value type such as an int or a bool, this comparison is never
                // true, so those values always go on to the equality check below.
                if (alienField == null) return existingField;

                // A missing stored value takes the incoming value regardless of the record dates,
                // in the same way blank strings do.
                if (existingField == null)
                {
                    // A null stored value counts as missing, so the incoming value is taken and
                    // reported without looking at the record dates at all.
                    migrationResult.Result = true;
                    // For a nullable date, a stored null and an incoming value give the incoming
                    // value here, whatever IsLarger would have said about the two records.
                    return alienField;
                }
            }

            // Despite its name, this variable holds true when the two values differ. Both values
            // are non-null here, because every null or blank case has already returned above.
            var fieldValuesEqual = !alienField.Equals(existingField);
            // A differing value is taken only when IsLarger returns false for the stored record's
            // modification date against the incoming record's creation date. When IsLarger returns
            // true, the stored value is kept and nothing is reported. For example, a stored
            // "Smith" with an incoming "Smyth" becomes "Smyth" only if IsLarger returns false.
            if (fieldValuesEqual && !_dateTimeProviderService.IsLarger(_existingDtoPatientInformationModificationDate, _alienDtoPatientInformationModificationDate))
            {
                // Reached for any present value that differs, including the default of a value
                // type. A non-nullable stored 5 and an incoming 0 give 0 here when IsLarger
                // returns false.
                migrationResult.Result = true;
                // If the incoming record has no Patient part, the incoming date passed to IsLarger
                // is null. Whether a differing value is taken then rests entirely on how IsLarger
                // treats that null.
                return alienField;
            }

            // Reached when the values are equal, or when they differ but IsLarger returned true.
            return existingField;
        }

        /// <summary>
        /// Returns the given instance unchanged, or a new empty one when it is null. Migrate only
        /// calls this with null, so it always gets a new instance there.
        /// </summary>
        private Patient EnsureExistenceOfTargetPatient(Patient patient)
        {
            // The new object has whatever values its parameterless constructor gives. Members it
            // leaves null or blank count as missing in MigrateField, so the first configured
            // incoming value fills them without a date check.
            if (patient == null) return new Patient();

            return patient;
        }

        /// <summary>
        /// Used for the patient, mother and caregiver contacts alike, so each null contact gets its
        /// own separate instance.
        /// </summary>
        private Contact EnsureExistenceOfTargetContact(Contact contact)
        {
            // Called once each for the patient, mother and caregiver contact, so a stored record
            // that lacked all three gets three distinct empty Contact objects.
            if (contact == null) return new Contact();

            return contact;
        }

        /// <summary>
        /// Used for all three addresses, and each null address gets its own new instance, so the
        /// addresses never share one object.
        /// </summary>
        private ContactAddress EnsureExistenceOfTargetAddress(ContactAddress contactAddress)
        {
            // The new address's members are filled the same way as a new contact's. Null or blank
            // members take the incoming values directly, and any other member goes through the
            // equality and date checks.
            if (contactAddress == null) return new ContactAddress();

            return contactAddress;
        }

        #endregion
    }
}
