/*
 * Converts patient records between the screening exchange format (a PatientModelType plus its
 * HiTrack extension) and the application patient model, in both directions. Import creates the
 * patient and its patient, mother and caregiver contacts through the create-patient service. It
 * copies matching fields through the from-value converter and turns the rest into free-text
 * comments whose IDs are hashed from the patient ID and the text. Export first calls Initialize,
 * which fills the country, language and pediatrician tables once under a lock. It then copies DTO
 * fields into a freshly created record and builds the extension. Import never reads those tables.
 */
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.ContactManagement.Contracts.Services;
using QuareVel.DataExchange.Audble.Contracts.Model;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.FromAudble;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter.ToAudble;
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.Dto.DataExchange;
using QuareVel.Dto.PatientManagement;
using QuareVel.Hashing.Md5.Contracts.Services;
using QuareVel.Internationalization;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ResourceManagement.Contracts.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.DataExchange.Audble.Services.Converter
{
    /// <summary>
    /// Maps screening-format patient records to and from the application patient model. Export
    /// lookup tables are cached per instance.
    /// </summary>
    internal class AudblePatientRecordConverterService
        : IConvertAudblePatientRecordService
    {
        /// <summary>
        /// Created from the factory at the end of the constructor. In the shown code it is written
        /// to only once: when an imported unique ID is not a GUID.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Used only by import. It creates the patient, gets or creates the three contacts and
        /// creates the address that receives the imported contact details.
        /// </summary>
        private readonly ICreatePatientService _createPatientService;
        /// <summary>
        /// Import passes every incoming value through this converter, with true as the second
        /// argument for strings and no flag for dates. It is also applied again to finished comment
        /// text in CreateFreeTextPatientComment.
        /// </summary>
        private readonly IConvertFromAudbleDataValueService _fromAudbleDataValueConverterService;
        /// <summary>
        /// Resolves label and value resource keys into display text. No caller checks the Boolean
        /// result of TryGet, so a missing key simply contributes whatever the out value holds.
        /// </summary>
        private readonly IProvideStaticResourcesService _staticResourceService;
        /// <summary>
        /// Used in both directions. On import a failed conversion leaves the gender unset. On
        /// export the converted value is taken without looking at the success flag.
        /// </summary>
        private readonly IConvertAudbleGenderValueService _convertAudbleGenderValueService;
        /// <summary>
        /// NICU status converter. Import uses it only when the record carries a status. Export
        /// assigns its result unconditionally.
        /// </summary>
        private readonly IConvertAudbleNicuStatusService _convertAudbleNicuStatusValueService;
        /// <summary>
        /// Used only on import. It yields screening and tracking consent from the single
        /// ConsentStatus field. Export does not write screening consent back.
        /// </summary>
        private readonly IConvertScreeningConsentTypeService _screeningConsentConverterService;
        /// <summary>
        /// Maps ConsentStatus to the patient ConsentState in both directions. Each direction checks
        /// isConverted before assigning.
        /// </summary>
        private readonly IConvertConsentStatusType _mrcConsentStateConverterService;
        /// <summary>
        /// This provider, the country list, the contact loader and the address formatter are used
        /// only inside Initialize, to build the export lookup tables.
        /// </summary>
        private readonly IProvideLanguageListService _languageProviderService;
        private readonly IProvideApplicationCountryListService _countryListProviderService;
        private readonly ILoadContactService _contactLoadService;
        private readonly IFormatAddressDataService _addressDataFormatService;
        /// <summary>
        /// Used only by export. Every exported string field except UniqueId and the constant empty
        /// strings goes through its GetString with the arguments false and 50.
        /// </summary>
        private readonly IConvertToAudbleDataValueService _toAudbleDataValueConverterService;
        /// <summary>
        /// Supplies the empty export record. Any field the export code leaves untouched keeps the
        /// value this factory gave it.
        /// </summary>
        private readonly ICreatePatientModelTypeService _audblePatientInitializationService;
        /// <summary>
        /// Used only to derive deterministic comment IDs from the patient ID and the comment text.
        /// </summary>
        private readonly IProvideMd5HashComputationService _md5HashService;

        /// <summary>
        /// These tables are null until Initialize runs on the first export. The export code checks
        /// them for null before use.
        /// </summary>
        private Dictionary<String, String>? _countryTranslations;
        /// <summary>
        /// Keyed by language Part1 code, valued by English name. It uses the default case-sensitive
        /// string comparer, so a code that differs from the provider's only in letter case is not
        /// found.
        /// </summary>
        private Dictionary<String, String>? _languageTranslations;
        /// <summary>
        /// Maps pediatrician contact ID to the full name produced by the address format service. It
        /// is empty, not null, once Initialize has finished.
        /// </summary>
        private Dictionary<Guid, String>? _pediatricians;
        /// <summary>
        /// Set to true only as the final step of a successful Initialize. It is read outside the
        /// lock on the fast path.
        /// </summary>
        private Boolean _isInitialized;
        /// <summary>
        /// Private lock object. Only Initialize takes it, so the lookup tables are built by one
        /// thread at a time.
        /// </summary>
        private readonly Object _initializationLocker = new();

        /// <summary>
        /// Every dependency is required. The checks run in the order written below, so the
        /// ArgumentNullException names the first null argument in that order, starting with the log
        /// factory.
        /// </summary>
        public AudblePatientRecordConverterService(
            ILogFactoryService logFactoryService,
            ICreatePatientService createPatientService,
            IProvideStaticResourcesService staticResourceService,
            IConvertFromAudbleDataValueService fromAudbleDataValueConverterService,
            IConvertToAudbleDataValueService toAudbleDataValueConverterService,
            IConvertAudbleGenderValueService convertAudbleGenderValueService,
            IConvertAudbleNicuStatusService convertAudbleNicuStatusValueService,
            IConvertScreeningConsentTypeService screeningConsentConverterService,
            IConvertConsentStatusType mrcConsentStateConverterService,
            IProvideLanguageListService languageProviderService,
            IProvideApplicationCountryListService countryListProviderService,
            ILoadContactService contactLoadService,
            IFormatAddressDataService addressDataFormatService,
            ICreatePatientModelTypeService audblePatientInitializationService,
            IProvideMd5HashComputationService md5HashService)
        {
            // Only the factory is checked here. The logger itself is created last, once all
            // dependencies have been validated.
            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _createPatientService = createPatientService
                ?? throw new ArgumentNullException(nameof(createPatientService));
            _staticResourceService = staticResourceService 
                ?? throw new ArgumentNullException(nameof(staticResourceService));
            _fromAudbleDataValueConverterService = fromAudbleDataValueConverterService
                ?? throw new ArgumentNullException(nameof(fromAudbleDataValueConverterService));
            _toAudbleDataValueConverterService = toAudbleDataValueConverterService
                ?? throw new ArgumentNullException(nameof(toAudbleDataValueConverterService));
            _convertAudbleGenderValueService = convertAudbleGenderValueService
                ?? throw new ArgumentNullException(nameof(convertAudbleGenderValueService));
            _screeningConsentConverterService = screeningConsentConverterService
                ?? throw new ArgumentNullException(nameof(screeningConsentConverterService));
            _mrcConsentStateConverterService = mrcConsentStateConverterService
                ?? throw new ArgumentNullException(nameof(mrcConsentStateConverterService));
            _convertAudbleNicuStatusValueService = convertAudbleNicuStatusValueService
                ?? throw new ArgumentNullException(nameof(convertAudbleNicuStatusValueService));
            _languageProviderService = languageProviderService
                ?? throw new ArgumentNullException(nameof(languageProviderService));
            _countryListProviderService = countryListProviderService
                ?? throw new ArgumentNullException(nameof(countryListProviderService));
            _contactLoadService = contactLoadService
                ?? throw new ArgumentNullException(nameof(contactLoadService));
            _addressDataFormatService = addressDataFormatService
                ?? throw new ArgumentNullException(nameof(addressDataFormatService));
            _audblePatientInitializationService = audblePatientInitializationService
                ?? throw new ArgumentNullException(nameof(audblePatientInitializationService));
            _md5HashService = md5HashService
                ?? throw new ArgumentNullException(nameof(md5HashService));

            // The logger is requested under the fixed name "Audble". Any exception from Create
            // escapes the constructor after all fields have been assigned.
            _logger = logFactoryService.Create("Audble");
        }

        /// <summary>
        /// Import: builds an application patient with patient, mother and caregiver contacts from a
        /// screening record. Fields with no matching model property come back as free-text comments
        /// for the same patient ID. The extension argument is not read here.
        /// </summary>
        public (Boolean, Patient?, IEnumerable<FreeTextComment>?) TryConvert(
            PatientModelType audblePatient,
            HiTrack_PatientModelType? hiTrackPatientExtension)
        {
            // A new configuration is built on every call, so its date format and caregiver setting
            // are read per import.
            var importConfiguration = new AudbleImportConfiguration();

            // Read once per import and reused for the appointment date comment and all five user
            // date comments, so they all share one format.
            var commentsDateFormatString = importConfiguration.CommentDateFormatString;

            var isSuccessful = true;

            // An ID that is not a GUID is logged and replaced by a fresh GUID. Comment IDs are
            // hashed from this patient ID, so such a record gets new comment IDs on every import.
            if (!Guid.TryParse(audblePatient.UniqueId, out var primaryPatientId))
            {
                // Logs the raw value. A null UniqueId interpolates as an empty string inside the
                // quotes.
                _logger.Error($"Invalid Audble patient ID \"{audblePatient.UniqueId}\".");

                // From here on, the patient, every contact and every comment of this import hang
                // off primaryPatientId, whether it was parsed or generated.
                primaryPatientId = Guid.NewGuid();
            }

            // Comments are appended in the order the fields are processed below, and this list is
            // returned unchanged as the third tuple element.
            var freeTextComments = new List<FreeTextComment>();

            // Normalises the raw value through the from-value converter with the string flag set,
            // then hands it to AddFreeComment. A value that converts to null or empty therefore
            // adds nothing.
            void AddFreeCommentForValue(
                String? value,
                String nameOfLabel)
            {
                var fromAudbleValue = _fromAudbleDataValueConverterService
                    .GetValue(value, true);

                AddFreeComment(fromAudbleValue, nameOfLabel);
            }

            void AddFreeComment(
               String? dataValue,
               String nameOfLabel)
            {
                // An empty value or label adds no comment. This is how unmatched enum values and
                // blank fields are dropped.
                if (String.IsNullOrEmpty(dataValue)
                    || String.IsNullOrEmpty(nameOfLabel))
                {
                    return;
                }
                // The label is a resource key. Its looked-up text comes before the value,
                // separated by one space.
                _staticResourceService.TryGet(nameOfLabel, out var resourceValue);
                // Concatenating onto a null resource value treats it as empty. A missing label
                // resource therefore yields a comment that starts with a space, for example " 38"
                // for a gestational age of 38.
                resourceValue += " " + dataValue;

                // The comment ID comes from the patient ID plus this combined text. Two fields
                // that produce the same label and value text for one patient get the same ID.
                freeTextComments.Add(CreateFreeTextPatientComment(primaryPatientId, resourceValue));
            }

            // First and last name are handed to CreatePatient as they arrive, without passing
            // through the from-value converter like the other fields.
            var audblePatientModel = _createPatientService.CreatePatient(
                primaryPatientId,
                audblePatient.FirstName,
                audblePatient.LastName);

            // The patient contact is requested with false and the mother and caregiver contacts
            // with true. The flag's effect lies in CreatePatientService.
            var patientContact = _createPatientService.GetOrCreateContact(
                audblePatientModel,
                ContactRelationType.Patient,
                false);

            // The mother contact is requested on every import, even when the record has no mother
            // data, so its fields may all end up null.
            var motherContact = _createPatientService.GetOrCreateContact(
                audblePatientModel,
                ContactRelationType.BirthMother,
                true);

            // The caregiver contact is also requested on every import. Whether it gets e-mail and
            // address is decided further down.
            var caregiverContact = _createPatientService.GetOrCreateContact(
                audblePatientModel,
                ContactRelationType.PreferredContact,
                true);

            // Every imported patient is marked ManagedLocally, regardless of what the record
            // contains.
            audblePatientModel.PatientType = PatientType.ManagedLocally;
            // PatientRecordNumber comes from the record's PatientId, and HospitalId from
            // AlternateRecordNumber. Export maps them back the same way, so the pairing
            // round-trips.
            audblePatientModel.PatientRecordNumber = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.PatientId, true);
            audblePatientModel.HospitalId = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.AlternateRecordNumber, true);
            // The date overload of GetValue takes no string flag. Its nullable result drives the
            // HasValue checks used for the appointment and user dates.
            audblePatientModel.DischargeTimeStamp = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.DischargeDate);
            audblePatientModel.BirthOrder = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.BirthOrder, true);

            // With a null ConsentStatus, screening consent, tracking consent and consent state all
            // keep the defaults set by CreatePatient.
            if (audblePatient.ConsentStatus is not null)
            {
                // Returns a tuple of success flag, screening consent and tracking consent. The
                // flag is compared with true explicitly.
                var screeningConsent = _screeningConsentConverterService.TryConvert(audblePatient.ConsentStatus);

                // Screening and tracking consent are set only together, and only on a successful
                // conversion. On failure the model defaults remain.
                if (screeningConsent.isConverted == true)
                {
                    audblePatientModel.ScreeningConsent = screeningConsent.screeningConsentType;
                    audblePatientModel.TrackingConsent = screeningConsent.trackingConsentType;
                }

                // Consent state is converted from the same ConsentStatus independently. One
                // conversion can succeed while the other fails.
                var consentState = _mrcConsentStateConverterService.TryConvert(
                    audblePatient.ConsentStatus);

                if (consentState.isConverted)
                {
                    audblePatientModel.ConsentState = consentState.convertedValue;
                }
            }

            // Without a NICU status the model keeps its default. A status that fails conversion
            // also leaves the default and is not logged.
            if (audblePatient.NICUStatus is not null)
            {
                var nicuStatus = _convertAudbleNicuStatusValueService.TryConvert(
                    audblePatient.NICUStatus);
                if (nicuStatus.isConverted)
                {
                    audblePatientModel.NicuStatus = nicuStatus.convertedValue;
                }
            }

            // The chosen text is stored as a labelled free-text comment, not on a model property.
            if (audblePatient.IsInpatient is not null)
            {
                var isInpatientStr = String.Empty;
                // An enum value that matches no case leaves the string empty, and AddFreeComment
                // then adds nothing.
                switch (audblePatient.IsInpatient.Value)
                {
                    case IsInpatientValue.No:
                        // The resource text for No is assigned straight into isInpatientStr. A
                        // missing resource leaves it to the TryGet out value, which AddFreeComment
                        // then tests for empty.
                        _staticResourceService.TryGet("Audble_Value_InPatient_No", out isInpatientStr);
                        break;
                    case IsInpatientValue.Yes:
                        _staticResourceService.TryGet("Audble_Value_InPatient_Yes", out isInpatientStr);
                        break;
                    case IsInpatientValue.All:
                        _staticResourceService.TryGet("Audble_Value_InPatient_All", out isInpatientStr);
                        break;
                }

                AddFreeComment(isInpatientStr, "Audble_Label_InPatient");
            }

            // Birth date, alias, middle initial, birth location, height and weight go onto the
            // patient contact, not onto the patient itself.
            patientContact.DateOfBirth = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.Birthdate);
            patientContact.AlsoKnownAs = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.AlsoKnownAs, true);
            patientContact.Initial = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.MiddleInitial, true);
            patientContact.BirthLocation = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.BirthLocation, true);
            patientContact.Height = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.Height, true);
            patientContact.Weight = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.Weight, true);

            // Gender is always passed to the converter, even when absent. Only a successful
            // conversion overwrites the contact's default gender.
            var audbleValue = audblePatient.Gender;
            var convertedGender = _convertAudbleGenderValueService.TryConvert(audbleValue);
            if (convertedGender.isConverted)
            {
                patientContact.Gender = convertedGender.convertedValue;
            }

            // Gestational age becomes a comment only. Export writes GestationalAge from the
            // patient property, so a value that goes out and comes back in lands in a comment.
            AddFreeCommentForValue(
                audblePatient.GestationalAge,
                "Audble_Label_GestationalAge");
            AddFreeCommentForValue(
                audblePatient.Comment,
                "Audble_Label_PatientComment");

            if (audblePatient.Diagnostics is not null)
            {
                // Starts as an empty string, so a value the switch does not handle falls through
                // to AddFreeComment and is dropped there.
                var diagnosticsStr = String.Empty;
                // Only Yes yields text. Any other value leaves the string empty, so no diagnostics
                // comment is added.
                switch (audblePatient.Diagnostics.Value)
                {
                    case DiagnosticsValue.Yes:
                        _staticResourceService.TryGet("Audble_Value_Diagnostic_Yes", out diagnosticsStr);
                        break;
                }

                AddFreeComment(diagnosticsStr, "Audble_Label_Diagnostics");
            }

            // Export fills AppointmentDate from ReferralTimeStamp, but import stores it only as a
            // comment and does not set a referral time.
            var appointmentDate = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.AppointmentDate);

            // Only a date that converts to a value becomes a comment. It is formatted with the
            // configured comment date format.
            if (appointmentDate.HasValue)
            {
                // Unlike AddFreeComment, this path does not test the label text for empty. A
                // missing label resource yields text that begins with a space.
                _staticResourceService.TryGet("Audble_Label_AppointmentDate", out var labelString);
                var dateString = $"{appointmentDate.Value.ToString(commentsDateFormatString)}";

                freeTextComments.Add(CreateFreeTextPatientComment(primaryPatientId, 
                    labelString + " " + dateString));
            }

            AddFreeCommentForValue(
                audblePatient.NotScreenedReasons,
                "Audble_Label_NotScreenedReason");

            AddFreeCommentForValue(
                audblePatient.Other,
                "Audble_Label_Other");

            // The mother contact receives only names, alias and birth date here. It may also
            // receive e-mail and address below when no caregiver is chosen.
            motherContact.Forename1 = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.MothersFirstName, true);
            motherContact.Surname = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.MothersLastName, true);
            motherContact.AlsoKnownAs = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.MothersAlsoKnownAs, true);
            motherContact.DateOfBirth = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.MothersBirthdate);

            // This text is used only as the fallback for a null country, nationality or language.
            _staticResourceService.TryGet("Audble_Value_NotApplicable",

                out var applicableString);

            // Both sides are read with the string flag, and the combined comment below is written
            // only when at least one side is non-empty.
            var nationality = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.Nationality, true);

            var country = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.Country, true);

            // One comment holds both values. A side that converts to null prints the
            // not-applicable text. A side that converts to empty prints nothing after its label.
            if (!String.IsNullOrEmpty(nationality) || !String.IsNullOrEmpty(country))
            {
                _staticResourceService.TryGet("Audble_Label_Country", out var countryText);
                _staticResourceService.TryGet("Audble_Label_Nationality", out var nationalityText);

                // For a country of "X" and a nationality converting to null, this produces
                // "<country label> X <nationality label> <not-applicable text>".
                freeTextComments.Add(CreateFreeTextPatientComment(primaryPatientId,
                    $"{countryText} {country ?? applicableString} " +
                    $"{nationalityText} {nationality ?? applicableString}"));
            }

            // Export writes the mother's language into both PrimaryLanguage and MothersLanguage,
            // so a round-tripped record shows the same language twice in this comment.
            var primaryLanguage = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.PrimaryLanguage, true);

            var motherLanguage = _fromAudbleDataValueConverterService
                .GetValue(audblePatient.MothersLanguage, true);

            // This follows the same rule as country and nationality: one combined comment, with
            // the not-applicable text for a null side.
            if (!String.IsNullOrEmpty(motherLanguage) || !String.IsNullOrEmpty(primaryLanguage))
            {
                _staticResourceService.TryGet("Audble_Label_PrimaryLanguage", out var primaryLanguageText);
                _staticResourceService.TryGet("Audble_Label_MotherLanguage", out var motherLanguageText);

                freeTextComments.Add(CreateFreeTextPatientComment(primaryPatientId,
                    $"{primaryLanguageText} {primaryLanguage ?? applicableString} " +
                    $"{motherLanguageText} {motherLanguage ?? applicableString}"));
            }

            // Maternal race, mother's education and maiden name have no model property and are
            // kept only as labelled comments, each dropped when empty.
            AddFreeCommentForValue(
                audblePatient.MaternalRace,
                "Audble_Label_MaternalRace");
            AddFreeCommentForValue(
                audblePatient.MothersEducation,
                "Audble_Label_MotherEducation");
            AddFreeCommentForValue(
                audblePatient.MothersMaidenName,
                "Audble_Label_MotherMaidenName");

            // This is checked on the raw values before conversion. A name that is only whitespace
            // still counts as a caregiver.
            var caregiverContactAvailable = !String.IsNullOrEmpty(audblePatient.CaregiverFirstName)
                || !String.IsNullOrEmpty(audblePatient.CaregiverLastName);

            // The caregiver names are assigned even when both are empty. The contact object
            // therefore exists with null or empty names in that case.
            caregiverContact.Forename1 = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.CaregiverFirstName,
                true);
            caregiverContact.Surname = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.CaregiverLastName,
                true);

            // A missing setting counts as true. The caregiver receives e-mail and address only
            // when the setting allows it and a caregiver first or last name is present. Otherwise
            // the mother receives them.
            var useCaregiverForContactDetailsRetrieval = importConfiguration.AssignGivenCaregiverWithContactData ?? true;
            // For a caregiver first name of "A" and a missing setting, the result is true && true,
            // so the caregiver gets the details. With both names empty, the mother gets them
            // regardless of the setting.
            var contactWithDetailsRetrieval = caregiverContactAvailable && useCaregiverForContactDetailsRetrieval ?
                caregiverContact : motherContact;

            // Only EMail1 is filled. The record's single e-mail field goes to the contact chosen
            // just above.
            contactWithDetailsRetrieval.EMail1 = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.Email,
                true);

            // The address belongs to whichever contact was chosen above, not always to the
            // caregiver.
            var caregiverContactAddress = _createPatientService.GetOrCreateAddress(
                contactWithDetailsRetrieval);

            // The address fields are copied one by one through the string converter. Empty values
            // become whatever the converter returns for them.
            caregiverContactAddress.Address1 = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.Address1,
                true);
            caregiverContactAddress.Address2 = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.Address2,
                true);
            caregiverContactAddress.Zip = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.PostalCode,
                true);
            caregiverContactAddress.City = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.City,
                true);
            caregiverContactAddress.State = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.State,
                true);
            // The country also goes into the country/nationality comment above, so an imported
            // country shows up twice.
            caregiverContactAddress.Country = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.Country,
                true);
            // Landline and mobile numbers also land on the chosen contact's address, not on a
            // separate phone record.
            caregiverContactAddress.Phone = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.Telephone,
                true);
            caregiverContactAddress.CellPhone = _fromAudbleDataValueConverterService.GetValue(
                audblePatient.MobilePhone,
                true);

            // The three prefixes are looked up once and shared by the five numbered comments of
            // each kind.
            _staticResourceService.TryGet("Audble_Label_UserText", out var userTextPrefix);
            _staticResourceService.TryGet("Audble_Label_UserMemo", out var userMemoPrefix);
            _staticResourceService.TryGet("Audble_Label_UserDate", out var userDatePrefix);

            // User fields become numbered comments such as "<prefix> 3: <value>". Empty fields are
            // skipped, so the numbers can have gaps.
            TryAddComment(primaryPatientId, userTextPrefix, 1, audblePatient.UserText1, freeTextComments);
            TryAddComment(primaryPatientId, userTextPrefix, 2, audblePatient.UserText2, freeTextComments);
            TryAddComment(primaryPatientId, userTextPrefix, 3, audblePatient.UserText3, freeTextComments);
            TryAddComment(primaryPatientId, userTextPrefix, 4, audblePatient.UserText4, freeTextComments);
            TryAddComment(primaryPatientId, userTextPrefix, 5, audblePatient.UserText5, freeTextComments);
            TryAddComment(primaryPatientId, userMemoPrefix, 1, audblePatient.UserMemo1, freeTextComments);
            TryAddComment(primaryPatientId, userMemoPrefix, 2, audblePatient.UserMemo2, freeTextComments);
            TryAddComment(primaryPatientId, userMemoPrefix, 3, audblePatient.UserMemo3, freeTextComments);
            TryAddComment(primaryPatientId, userMemoPrefix, 4, audblePatient.UserMemo4, freeTextComments);
            TryAddComment(primaryPatientId, userMemoPrefix, 5, audblePatient.UserMemo5, freeTextComments);
            // The DateTime overload skips dates that the value converter maps to null.
            TryAddComment(primaryPatientId, userDatePrefix, 1, audblePatient.UserDate1, commentsDateFormatString, freeTextComments);
            TryAddComment(primaryPatientId, userDatePrefix, 2, audblePatient.UserDate2, commentsDateFormatString, freeTextComments);
            TryAddComment(primaryPatientId, userDatePrefix, 3, audblePatient.UserDate3, commentsDateFormatString, freeTextComments);
            TryAddComment(primaryPatientId, userDatePrefix, 4, audblePatient.UserDate4, commentsDateFormatString, freeTextComments);
            TryAddComment(primaryPatientId, userDatePrefix, 5, audblePatient.UserDate5, commentsDateFormatString, freeTextComments);

            // isSuccessful is never set to false in this method. Conversion problems are either
            // logged or fall back to defaults.
            return (isSuccessful, audblePatientModel, freeTextComments);
        }

        /// <summary>
        /// Export: builds the screening record and its extension from a patient DTO. Patient and
        /// the DTO itself must be non-null. Contacts and addresses may be null and then leave their
        /// fields unset.
        /// </summary>
        public (Boolean, PatientModelType?, HiTrack_PatientModelType?) TryConvert(
            DtoExportPatientData patient)
        {
            // A null DTO is a caller error and throws at once instead of producing a failed tuple.
            if (patient is null)
            {
                throw new ArgumentNullException(nameof(patient));
            }

            if (patient.Patient is null)
            {
                // nameof(patient.Patient) evaluates to "Patient", so the exception names the
                // property, not the parameter.
                throw new ArgumentNullException(nameof(patient.Patient));
            }

            // Lookup tables are loaded on the first export only. Changes to countries, languages
            // or pediatricians after that are not seen for the lifetime of this service.
            Initialize();

            // The export record starts from the factory's defaults. Fields skipped below, such as
            // DischargeDate without a value, keep those defaults.
            var audblePatient = _audblePatientInitializationService.Create();

            // The GUID is written in its default hyphenated form, which Guid.TryParse on import
            // accepts. A round trip therefore keeps the same patient ID.
            audblePatient.UniqueId = $"{patient.Patient.Id}";
            audblePatient.PatientId = _toAudbleDataValueConverterService.GetString(
                patient.Patient.PatientRecordNumber,
                false,
                50);
            // HospitalId goes out as AlternateRecordNumber, mirroring the import mapping.
            audblePatient.AlternateRecordNumber = _toAudbleDataValueConverterService.GetString(
                patient.Patient.HospitalId,
                false,
                50);
            audblePatient.BirthOrder = _toAudbleDataValueConverterService.GetString(
                patient.Patient.BirthOrder,
                false,
                50);

            // A patient without a discharge time leaves DischargeDate at the value Create gave it.
            if (patient.Patient.DischargeTimeStamp.HasValue)
            {
                audblePatient.DischargeDate = patient.Patient.DischargeTimeStamp.Value;
            }

            // A null GestationalAge interpolates to an empty string before conversion, so the
            // field is set even when the patient has none.
            audblePatient.GestationalAge = _toAudbleDataValueConverterService.GetString(
                $"{patient.Patient.GestationalAge}",
                false,
                50);
            
            // A known physician ID takes the pediatrician's formatted full name. An unknown ID or
            // a blank name falls back to the stored physician text.
            if (patient.Patient.PhysicianId.HasValue
                && (_pediatricians?.TryGetValue(patient.Patient.PhysicianId.Value, out var pedriatricianName) ?? false)
                && !string.IsNullOrWhiteSpace(pedriatricianName))
            {
                // pedriatricianName is the formatted full name built in Initialize, and it is
                // passed through the same string conversion as the fallback text.
                audblePatient.CurrentPediatrician = _toAudbleDataValueConverterService.GetString(
                    pedriatricianName,
                    false,
                    50);
            }
            else
            {
                // Reached when there is no PhysicianId, when the ID is not in the table, or when
                // the table is null or the name is blank.
                audblePatient.CurrentPediatrician = _toAudbleDataValueConverterService.GetString(
                    patient.Patient.Physician,
                    false,
                    50);
            }

            // The converter's success flag is ignored here. Whatever convertedValue holds is
            // written, including on a failed conversion.
            audblePatient.NICUStatus = _convertAudbleNicuStatusValueService.TryConvertToAudble(
                patient.Patient.NicuStatus)
                .convertedValue;

            // Unlike NICU status and gender, consent is written only when conversion succeeds, so
            // a failed conversion keeps the Create default.
            var consentStatus = _mrcConsentStateConverterService.TryConvertToAudble(
                patient.Patient.ConsentState);

            if (consentStatus.isConverted)
            {
                audblePatient.ConsentStatus = consentStatus.convertedValue;
            }

            // Without a patient contact, this whole block is skipped: names, birth date, gender,
            // nationality, appointment date, address, mother and caregiver fields all keep their
            // defaults.
            if (patient.PatientContact is not null)
            {
                audblePatient.FirstName = _toAudbleDataValueConverterService.GetString(
                    patient.PatientContact.Forename1,
                    false,
                    50);
                audblePatient.LastName = _toAudbleDataValueConverterService.GetString(
                    patient.PatientContact.Surname,
                    false,
                    50);
                audblePatient.MiddleInitial = _toAudbleDataValueConverterService.GetString(
                    patient.PatientContact.Initial,
                    false,
                    50);
                audblePatient.AlsoKnownAs = _toAudbleDataValueConverterService.GetString(
                    patient.PatientContact.AlsoKnownAs,
                    false,
                    50);
                audblePatient.BirthLocation = _toAudbleDataValueConverterService.GetString(
                    patient.PatientContact.BirthLocation,
                    false,
                    50);
                audblePatient.Height = _toAudbleDataValueConverterService.GetString(
                    patient.PatientContact.Height,
                    false,
                    50);
                audblePatient.Weight = _toAudbleDataValueConverterService.GetString(
                    patient.PatientContact.Weight,
                    false,
                    50);

                // Only a present birth date is copied. The extension's TimeOfBirth below is taken
                // from the same value.
                if (patient.PatientContact.DateOfBirth.HasValue)
                {
                    audblePatient.Birthdate = patient.PatientContact.DateOfBirth.Value;
                }

                // As with NICU status, the converted gender is written without checking
                // isConverted.
                audblePatient.Gender = _convertAudbleGenderValueService.TryConvertToAudble(
                    patient.PatientContact.Gender)
                    .convertedValue;

                // A nationality code missing from the country table exports an empty string, not
                // the raw code.
                if (_countryTranslations is not null
                    && !string.IsNullOrWhiteSpace(patient.PatientContact.NationalityCode)
                    && _countryTranslations.TryGetValue(
                        patient.PatientContact.NationalityCode,
                        out var nationality))
                {
                    // The English country name from the table is exported, not the two-letter code
                    // held on the contact.
                    audblePatient.Nationality = _toAudbleDataValueConverterService.GetString(
                        nationality,
                        false,
                        50);
                }
                else
                {
                    audblePatient.Nationality = string.Empty;
                }

                // AppointmentDate is fed from the referral time stamp. It is set here, inside the
                // patient-contact block, so it is lost when the patient contact is null.
                if (patient.Patient.ReferralTimeStamp.HasValue)
                {
                    audblePatient.AppointmentDate = patient.Patient.ReferralTimeStamp.Value;
                }

                // The address source is the first of patient, caregiver and mother with a
                // non-blank Address1, Address2, City or Zip. State or Country alone does not
                // qualify a source. E-mail is taken from the contact that owns the chosen address.
                if (!string.IsNullOrWhiteSpace(patient.PatientContactAddress?.Address1)
                    || !string.IsNullOrWhiteSpace(patient.PatientContactAddress?.Address2)
                    || !string.IsNullOrWhiteSpace(patient.PatientContactAddress?.City)
                    || !string.IsNullOrWhiteSpace(patient.PatientContactAddress?.Zip))
                {
                    // In this branch the e-mail comes from the patient contact. The mother and
                    // caregiver blocks further down can overwrite it.
                    audblePatient.Email = _toAudbleDataValueConverterService.GetString(
                        patient.PatientContact?.EMail1,
                        false,
                        50);
                    // State is copied here too, even though State alone would not have selected
                    // this address.
                    audblePatient.Address1 = _toAudbleDataValueConverterService.GetString(
                        patient.PatientContactAddress?.Address1,
                        false,
                        50);
                    audblePatient.Address2 = _toAudbleDataValueConverterService.GetString(
                        patient.PatientContactAddress?.Address2,
                        false,
                        50);
                    audblePatient.City = _toAudbleDataValueConverterService.GetString(
                        patient.PatientContactAddress?.City,
                        false,
                        50);
                    audblePatient.State = _toAudbleDataValueConverterService.GetString(
                        patient.PatientContactAddress?.State,
                        false,
                        50);
                    audblePatient.PostalCode = _toAudbleDataValueConverterService.GetString(
                        patient.PatientContactAddress?.Zip,
                        false,
                        50);

                    // Country is written only when its code is in the table. Otherwise it keeps
                    // whatever Create() set.
                    if (_countryTranslations is not null
                        && !string.IsNullOrWhiteSpace(patient.PatientContactAddress?.Country)
                        && _countryTranslations.TryGetValue(
                            patient.PatientContactAddress.Country,
                            out var countryName))
                    {
                        audblePatient.Country = _toAudbleDataValueConverterService.GetString(
                            countryName,
                            false,
                            50);
                    }
                }
                else if (
                    !string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.Address1)
                    || !string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.Address2)
                    || !string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.City)
                    || !string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.Zip))
                {
                    // The caregiver branch runs only when the patient address has none of the four
                    // qualifying fields.
                    audblePatient.Email = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContact?.EMail1,
                        false,
                        50);
                    audblePatient.Address1 = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress?.Address1,
                        false,
                        50);
                    audblePatient.Address2 = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress?.Address2,
                        false,
                        50);
                    audblePatient.City = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress?.City,
                        false,
                        50);
                    audblePatient.State = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress?.State,
                        false,
                        50);
                    audblePatient.PostalCode = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress?.Zip,
                        false,
                        50);

                    // The same table lookup as the patient branch. An unknown or blank code leaves
                    // Country unchanged.
                    if (_countryTranslations is not null
                        && !string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.Country)
                        && _countryTranslations.TryGetValue(
                            patient.CaregiverContactAddress.Country,
                            out var countryName))
                    {
                        audblePatient.Country = _toAudbleDataValueConverterService.GetString(
                            countryName,
                            false,
                            50);
                    }
                }
                else if (
                    !string.IsNullOrWhiteSpace(patient.MotherContactAddress?.Address1)
                    || !string.IsNullOrWhiteSpace(patient.MotherContactAddress?.Address2)
                    || !string.IsNullOrWhiteSpace(patient.MotherContactAddress?.City)
                    || !string.IsNullOrWhiteSpace(patient.MotherContactAddress?.Zip))
                {
                    // Reached only when neither the patient nor the caregiver address qualifies.
                    audblePatient.Email = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContact?.EMail1,
                        false,
                        50);
                    audblePatient.Address1 = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContactAddress?.Address1,
                        false,
                        50);
                    audblePatient.Address2 = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContactAddress?.Address2,
                        false,
                        50);
                    audblePatient.City = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContactAddress?.City,
                        false,
                        50);
                    audblePatient.State = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContactAddress?.State,
                        false,
                        50);
                    audblePatient.PostalCode = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContactAddress?.Zip,
                        false,
                        50);

                    // This repeats the mother e-mail assignment a few lines above. The value is
                    // the same.
                    audblePatient.Email = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContact?.EMail1,
                        false,
                        50);

                    // Country again comes only from a table hit on the mother's address code.
                    if (_countryTranslations is not null
                        && !string.IsNullOrWhiteSpace(patient.MotherContactAddress?.Country)
                        && _countryTranslations.TryGetValue(
                            patient.MotherContactAddress.Country,
                            out var countryName))
                    {
                        audblePatient.Country = _toAudbleDataValueConverterService.GetString(
                            countryName,
                            false,
                            50);
                    }
                }

                // mother data is only converted if the mother has a name or birth date
                if (!string.IsNullOrWhiteSpace(patient.MotherContact?.Forename1)
                    || !string.IsNullOrWhiteSpace(patient.MotherContact?.Surname)
                    || !string.IsNullOrWhiteSpace(patient.MotherContact?.AlsoKnownAs)
                    || patient.MotherContact?.DateOfBirth != null)
                {
                    // The null-forgiving operator is backed by the condition: a null MotherContact
                    // makes every IsNullOrWhiteSpace test true and the DateOfBirth comparison
                    // false, so this block is not entered.
                    audblePatient.MothersFirstName = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContact!.Forename1,
                        false,
                        50);
                    audblePatient.MothersLastName = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContact.Surname,
                        false,
                        50);
                    audblePatient.MothersAlsoKnownAs = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContact.AlsoKnownAs,
                        false,
                        50);
                    // Whenever the mother has a name, alias or birth date, her e-mail replaces the
                    // one taken from the chosen address owner, even if her e-mail is blank.
                    audblePatient.Email = _toAudbleDataValueConverterService.GetString(
                        patient.MotherContact.EMail1,
                        false,
                        50);

                    // The mother's birth date is copied only when present, so a mother qualified
                    // by name alone leaves MothersBirthdate at its default.
                    if (patient.MotherContact.DateOfBirth.HasValue)
                    {
                        audblePatient.MothersBirthdate = patient.MotherContact.DateOfBirth.Value;
                    }

                    // Both MothersLanguage and PrimaryLanguage come from the mother's language
                    // code. Nothing is set when the code is not in the language table.
                    if (_languageTranslations is not null
                        && !string.IsNullOrWhiteSpace(patient.MotherContact.LanguageCode)
                        && _languageTranslations.TryGetValue(
                            patient.MotherContact.LanguageCode,
                            out var language))
                    {
                        // The English language name, not the code, is written, and the same text
                        // goes into PrimaryLanguage.
                        audblePatient.MothersLanguage = _toAudbleDataValueConverterService.GetString(
                            language,
                            false,
                            50);
                        audblePatient.PrimaryLanguage = _toAudbleDataValueConverterService.GetString(
                            language,
                            false,
                            50);
                    }

                    // Phones are overwritten only when at least one is non-blank. The caregiver
                    // block below can overwrite them again.
                    if (!string.IsNullOrWhiteSpace(patient.MotherContactAddress?.Phone)
                        || !string.IsNullOrWhiteSpace(patient.MotherContactAddress?.CellPhone))
                    {
                        // Dereferencing without a null check is backed by the condition. A null
                        // mother address makes both tests true for blank, so this block is not
                        // entered.
                        audblePatient.Telephone = _toAudbleDataValueConverterService.GetString(
                            patient.MotherContactAddress.Phone,
                            false,
                            50);
                        audblePatient.MobilePhone = _toAudbleDataValueConverterService.GetString(
                            patient.MotherContactAddress.CellPhone,
                            false,
                            50);
                    }
                }

                // The caregiver is exported only with a non-blank first or last name. This block
                // runs after the mother block, so caregiver e-mail and phones take precedence.
                if (!string.IsNullOrWhiteSpace(patient.CaregiverContact?.Forename1)
                    || !string.IsNullOrWhiteSpace(patient.CaregiverContact?.Surname))
                {
                    // CaregiverContact is non-null here, because a null contact makes both name
                    // tests fail.
                    audblePatient.CaregiverFirstName = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContact.Forename1,
                        false,
                        50);
                    audblePatient.CaregiverLastName = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContact.Surname,
                        false,
                        50);
                    // The caregiver e-mail replaces any e-mail set above, including the mother's,
                    // even when the caregiver e-mail is blank.
                    audblePatient.Email = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContact.EMail1,
                        false,
                        50);

                    if (!string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.Phone)
                    || !string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.CellPhone))
                    {
                        // As in the mother block, a null caregiver address cannot reach this line
                        // because both phone tests would fail.
                        audblePatient.Telephone = _toAudbleDataValueConverterService.GetString(
                            patient.CaregiverContactAddress.Phone,
                            false,
                            50);
                        audblePatient.MobilePhone = _toAudbleDataValueConverterService.GetString(
                            patient.CaregiverContactAddress.CellPhone,
                            false,
                            50);
                    }
                }
            }

            // Extension fields with no source in the model are sent as empty strings rather than
            // null.
            var hiTrackPatient = new HiTrack_PatientModelType
            {
                version = 2,
                UniqueId = $"{patient.Patient.Id}",
                TimeOfBirth = patient.PatientContact?.DateOfBirth.HasValue == true
                    ? patient.PatientContact.DateOfBirth.Value.ToShortTimeString()
                    : null,
                BabyRace = String.Empty,
                ReasonNotTested = String.Empty,
                DeceasedDate = patient.Patient.DeceasedTimeStamp.GetValueOrDefault(),
                NurseryType = String.Empty,
                MotherMedicalId = _toAudbleDataValueConverterService.GetString(
                    patient.MotherContact?.ExternalIdentifier,
                    false,
                    50),
                CaregiverAddress1 = _toAudbleDataValueConverterService.GetString(
                    patient.CaregiverContactAddress?.Address1,
                    false,
                    50),
                CaregiverAddress2 = _toAudbleDataValueConverterService.GetString(
                    patient.CaregiverContactAddress?.Address2,
                    false,
                    50),
                CaregiverCity = _toAudbleDataValueConverterService.GetString(
                    patient.CaregiverContactAddress?.City,
                    false,
                    50),
                CaregiverZIP = _toAudbleDataValueConverterService.GetString(
                    patient.CaregiverContactAddress?.Zip,
                    false,
                    50),
                CaregiverPhone = !string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.Phone)
                    ? _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress?.Phone,
                        false,
                        50)
                    : _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress?.CellPhone,
                        false,
                        50),
                CaregiverState = _toAudbleDataValueConverterService.GetString(
                    patient.CaregiverContactAddress?.State,
                    false,
                    50),
                CaregiverLanguage = String.Empty,
                CaregiverRelation = String.Empty,
                InsuranceCode = string.Empty,
                TrackingVariable1 = string.Empty,
                TrackingVariable2 = string.Empty
            };

            // Caregiver language is set only for a code found in the table and otherwise stays
            // empty.
            if (_languageTranslations is not null)
            {
                // The lookup uses the caregiver contact's language code, while the mother block
                // uses the mother's code. The two can export different languages.
                if (!string.IsNullOrWhiteSpace(patient.CaregiverContact?.LanguageCode)
                    && _languageTranslations.TryGetValue(
                        patient.CaregiverContact.LanguageCode,
                        out var language))
                {
                    // The English name from the table replaces the empty default set in the
                    // initializer.
                    hiTrackPatient.CaregiverLanguage = _toAudbleDataValueConverterService.GetString(
                        language,
                        false,
                        50);
                }
            }

            if (_countryTranslations is not null)
            {
                if (!string.IsNullOrWhiteSpace(patient.CaregiverContactAddress?.Country)
                    && _countryTranslations.TryGetValue(
                        patient.CaregiverContactAddress.Country,
                        out var countryName))
                {
                    hiTrackPatient.CaregiverState = _toAudbleDataValueConverterService.GetString(
                        patient.CaregiverContactAddress.State,
                        false,
                        50);
                }
            }

            // The success flag is the constant true. Failures surface only as exceptions, from the
            // argument checks or from building the tables in Initialize.
            return (true, audblePatient, hiTrackPatient);
        }

        /// <summary>
        /// Builds a patient-level comment: ReferenceId and PatientId are both the patient, and
        /// there is no test reference.
        /// </summary>
        private FreeTextComment CreateFreeTextPatientComment(Guid patientId, String comment)
        {
            // The ID is an MD5-derived GUID of the patient ID text followed by the comment text.
            // Importing the same record again for the same patient ID therefore yields the same
            // comment IDs.
            var freeTextComment = new FreeTextComment
            {
                Id = _md5HashService.GetMd5HashGuid($"{patientId}{comment}"),
                ReferenceId = patientId,
                PatientId = patientId,
                AudiologyTestInformationId = null,
                Text = _fromAudbleDataValueConverterService.GetValue(comment, true),
            };

            // Both ReferenceId and PatientId point at the patient, and AudiologyTestInformationId
            // is null, so the comment attaches to the patient as a whole.
            return freeTextComment;
        }

        /// <summary>
        /// Returns false and adds nothing when the value converts to null or empty.
        /// </summary>
        private Boolean TryAddComment(
            Guid patientId,
            String commentTypePrefix,
            Int32 number,
            String? audbleComment,
            List<FreeTextComment> freeTextComments)
        {
            // The raw field goes through the from-value converter first. The number is not part of
            // that check, so an empty field leaves a gap in the numbering.
            var convertedComment = _fromAudbleDataValueConverterService
                    .GetValue(audbleComment, true);

            if (String.IsNullOrEmpty(convertedComment))
            {
                return false;
            }

            // For prefix text "User text", number 3 and value "abc", the stored text is "User text
            // 3: abc".
            freeTextComments.Add(CreateFreeTextPatientComment(patientId,
                $"{commentTypePrefix} {number}: {convertedComment}"));

            return true;
        }

        private Boolean TryAddComment(
            Guid patientId,
            String commentTypePrefix,
            Int32 number,
            DateTime audbleUserDate,
            String commentsDateFormatString,
            List<FreeTextComment> freeTextComments)
        {
            // The date overload of GetValue decides whether this DateTime counts as present. A
            // null result writes no comment.
            var dateValue = _fromAudbleDataValueConverterService.GetValue(audbleUserDate);

            if (!dateValue.HasValue)
            {
                return false;
            }

            // Formats with the import configuration's comment date format, the same one used for
            // the appointment date comment.
            var convertedComment = dateValue.Value.ToString(commentsDateFormatString);

            freeTextComments.Add(CreateFreeTextPatientComment(patientId,
                $"{commentTypePrefix} {number}: {convertedComment}"));

            return true;
        }

        /// <summary>
        /// Double-checked lock. The flag is tested again inside the lock so that concurrent first
        /// calls load the tables only once. The flag is set last, so other threads never see it
        /// true before the tables are filled.
        /// </summary>
        private void Initialize()
        {
            // The fast path reads the flag without locking. After the first successful run, no
            // later export takes the lock.
            if (_isInitialized)
            {
                return;
            }

            // Only one thread at a time builds the tables. Others wait here and then leave through
            // the second check.
            lock (_initializationLocker)
            {
                if (_isInitialized)
                {
                    return;
                }

                // ToDictionary throws on a duplicate two-letter code or language Part1 key. The
                // flag then stays false, and the next export tries again.
                _countryTranslations = _countryListProviderService.Get().ToDictionary(
                    x => x.TwoLetterCode,
                    x => x.EnglishName);
                // ToDictionary also throws on a null key. Lookups elsewhere use the default
                // case-sensitive comparer, so key case must match the provider's exactly.
                _languageTranslations = _languageProviderService.Get().ToDictionary(
                    x => x.Part1,
                    x => x.EnglishName);

                // Pediatrician contacts are loaded once, by relation type, with the flag false.
                // Exports keep using this snapshot afterwards.
                var pediatricianResult = _contactLoadService.LoadByRelationType(
                    ContactRelationType.Pediatrician,
                    false);

                // A failed or empty pediatrician load yields an empty table, and every export then
                // falls back to the physician text.
                _pediatricians = pediatricianResult.IsOperationSuccessful
                    && pediatricianResult.Entities.Any()
                        ? pediatricianResult.Entities
                            .ToDictionary(
                                x => x.Id,
                                x => _addressDataFormatService.GetFullName(x))
                        : [];

                // Assigned after all three tables are in place. An exception in any earlier step
                // leaves the flag false, so the whole build is repeated on the next export.
                _isInitialized = true;
            }
        }
    }
}
