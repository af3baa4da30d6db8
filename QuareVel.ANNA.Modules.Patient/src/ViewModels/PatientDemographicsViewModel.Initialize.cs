/*
 * Fills the patient demographics dialog for either a new or a stored patient. InitializeAsync
 * reads the configurations, the record number services and the pick lists, then builds one
 * PatientDemographicsViewItemModel. For a stored record, Fill copies the record into the item and
 * the item is committed before it becomes SelectedItem. The factory layouts of the form and both
 * grids are then saved once, and any customised layouts from the layout configuration are
 * restored. IsBusy stays true for the whole run and is cleared on every exit, including the early
 * return when the patient cannot be loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using DevExpress.Mvvm;

using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    public partial class PatientDemographicsViewModel
    {
        /// <summary>
        /// Loads what the dialog shows: the configurations, the pick lists and, when the patient
        /// list handed on a patient id through ViewModelParameter, that patient's record; without
        /// an id the item is a new, unchanged patient. SaveAsync writes back what is loaded here.
        /// </summary>
        public async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            // A boxed Guid passed as parameter takes precedence. A null or any other object falls
            // back to ViewModelParameter, and if that is null too the dialog shows a new patient.
            var patientId = parameter as Guid? ?? ViewModelParameter;

            try
            {
                // This is set inside the try block, so the finally block clears it on every exit.
                // That includes the early return after a failed load, a cancellation and an
                // exception.
                IsBusy = true;

                _confirmationSystemConfiguration = _loadDataConfirmationSystemConfigurationService.Load();
                // A missing layout configuration becomes an empty one. The restore checks at the
                // end can then read its properties without testing for null.
                _uiLayoutConfiguration = _loadPatientDemographicsUiLayoutConfigurationService.Load() ?? new PatientDemographicsUiLayoutConfiguration();

                var systemLanguage = _loadCommonSystemConfigurationService.Load().SystemLanguage;
                // The user's own language is used first. With no current user, or a blank user
                // language, the system language is used. Both languages are handed to every
                // translation lookup below.
                var language = string.IsNullOrWhiteSpace(_currentUser?.UserLanguage) ? systemLanguage : _currentUser.UserLanguage;

                // The record number is formatted and checked by the services of the configured
                // record number type; a custom mask gives the template of the mask handler.
                var medicalRecordNumberInformationService = _typeResolverService.Resolve<IMedicalRecordNumberInformationService>();
                var formatterService = medicalRecordNumberInformationService.MedicalRecordNumberFormatterService;
                MedicalRecordNumberMask = formatterService.MedicalRecordNumberMask;
                MedicalRecordNumberMaskType = formatterService.MedicalRecordNumberMaskType;
                // Example: the custom mask "000-000" gives the template "XXX-XXX". Any other mask
                // type, or a null mask, leaves the template null.
                _mrnMaskTemplate = MedicalRecordNumberMaskType == MedicalRecordNumberTypeMaskType.CustomMask
                    ? MedicalRecordNumberMask?.Replace("0", "X")
                    : null;

                var configurationSet = _loadTrackingPatientFieldConfigurationSetService.GetCustomizedOrDefault();
                // Grouping by field number keeps the first display name for each number, because
                // ToDictionary would throw on a repeated key. A null set or a null configuration
                // list gives an empty dictionary.
                FieldNumberNameDictionary = configurationSet?.FieldConfigurations?
                    .GroupBy(fc => fc.FieldNumber)
                    .ToDictionary(g => g.Key, g => g.First().DisplayName) ?? new Dictionary<PatientFieldNumber, string>();

                // Each pick list is sorted by order number, with ties broken by name, and turned
                // into name and id pairs for binding. The three loads are awaited one after the
                // other.
                RaceTypes = (await _loadRaceTypeListService.LoadAsync(true, cancellationToken))
                    .OrderBy(r => r.OrderNumber).ThenBy(r => r.Name)
                    .Select(r => new BindableNameValueObject<string, Guid>(r.Name, r.Id)).ToList();
                NurseryTypes = (await _loadNurseryTypesService.LoadAsync(true, cancellationToken))
                    .OrderBy(n => n.OrderNumber).ThenBy(n => n.Name)
                    .Select(n => new BindableNameValueObject<string, Guid>(n.Name, n.Id)).ToList();
                Facilities = (await _loadFacilitiesService.LoadAsync(true, cancellationToken))
                    .OrderBy(f => f.OrderNumber).ThenBy(f => f.Name)
                    .Select(f => new BindableNameValueObject<string, Guid>(f.Name, f.Id)).ToList();

                // Pediatricians and audiologists are the contacts of those types; the patient
                // refers to them by contact id.
                var contactTypes = (await _loadContactTypeService.LoadAsync(true, cancellationToken)).Entities ?? Enumerable.Empty<DtoContactType>();
                // Builds the choices for one relation type. Entries without a contact are dropped,
                // and the rest are sorted by the contact type's order number. Each choice shows
                // the full name with organization and carries the contact id as its value.
                List<BindableNameValueObject<string, Guid>> ContactsOfType(ContactRelationType type) => contactTypes
                    .Where(ct => ct.ContactType?.Type == type && ct.Contact != null)
                    .OrderBy(ct => ct.ContactType.OrderNumber)
                    .Select(ct => new BindableNameValueObject<string, Guid>(_formatAddressDataService.GetFullNameWithOrganization(ct.Contact), ct.ContactType.ContactId))
                    .ToList();

                // Maps user ids to display names, which Fill uses for the authors of comments.
                var userNames = (await _loadUserListService.LoadAsync(false, cancellationToken))
                    .ToDictionary(u => u.Id, u => _extractUserInformationService.GetName(u));
                // Returns null for a missing id or for a user the loaded list does not contain.
                string UserName(Guid? userId) => userId.HasValue && userNames.TryGetValue(userId.Value, out var name) ? name : null;

                // All predefined comments name the comments already given; only the active ones
                // are offered for a new comment.
                var predefinedComments = (await _loadPredefinedCommentListService.LoadAsync(false, cancellationToken))
                    .Where(pc => pc.PredefinedComment != null)
                    .ToDictionary(pc => pc.PredefinedComment.Id, pc => (pc.PredefinedComment.IsActive, Text: GetTranslationOrDefault(pc.Translations ?? new Dictionary<string, string>(), language, systemLanguage)));

                // Stays null for a new patient and when the load returns no entity.
                DtoPatientInformation patientInformation = null;
                if (patientId.HasValue)
                {
                    // The batch load is called with a single id.
                    var result = await _loadDtoPatientInformationService.LoadByIdsAsync(new[] { patientId.Value }, cancellationToken);
                    if (!result.IsOperationSuccessful)
                    {
                        // A failed load shows its message, if a message box service is set, and
                        // stops. SelectedItem keeps its previous value, and no layout is saved or
                        // restored.
                        MessageBoxService?.Show(GetMessageTextOrDefault(result.MessageId));
                        return;
                    }

                    // An empty result is handled like a new patient.
                    patientInformation = result.Entities?.FirstOrDefault();
                }

                // Active risk indicators, and the ones the patient has an answer for.
                var patientRiskIndicators = (patientInformation?.PatientRiskIndicators ?? Enumerable.Empty<PatientRiskIndicator>())
                    .GroupBy(pri => pri.RiskIndicatorId)
                    .ToDictionary(g => g.Key, g => g.First());
                // The patient's answers were grouped by indicator id above, keeping the first
                // answer per id. An indicator is listed when it is not explicitly inactive, since
                // a null IsActive counts as active. It is also listed when the patient already has
                // an answer for it, so a stored answer stays visible after its indicator is
                // switched off.
                var riskIndicators = (await _loadRiskIndicatorListService.LoadAsync(false, cancellationToken))
                    .Where(ri => ri.RiskIndicator != null
                                 && (ri.RiskIndicator.IsActive != false || patientRiskIndicators.ContainsKey(ri.RiskIndicator.Id)))
                    .OrderBy(ri => ri.RiskIndicator.OrderNumber)
                    .Select(ri =>
                    {
                        // Name and description are translated with the same language fallback that
                        // the predefined comments use.
                        var riskIndicator = new PatientDemographicsRiskIndicator(
                            GetTranslationOrDefault(ri.NameTranslations ?? new Dictionary<string, string>(), language, systemLanguage),
                            GetTranslationOrDefault(ri.DescriptionTranslations ?? new Dictionary<string, string>(), language, systemLanguage),
                            ri.RiskIndicator.Id,
                            ri.RiskIndicator.OrderNumber);
                        if (patientRiskIndicators.TryGetValue(ri.RiskIndicator.Id, out var patientRiskIndicator))
                        {
                            // A stored answer without a value shows as Unknown. Its Modified value
                            // is carried over as well.
                            riskIndicator.State.Value = patientRiskIndicator.EPatientRiskIndicatorValue ?? RiskIndicatorValueType.Unknown;
                            riskIndicator.Modified = patientRiskIndicator.Modified;
                        }

                        return riskIndicator;
                    })
                    .ToList();

                // The form requires only the fields the patient settings offer; a tracking system's
                // own numbers (the factory set's mandatory NumberInDataSet) have no input on it.
                var configurableFields = _typeResolverService.Resolve<IProvideConfigurablePatientFieldsService>().GetTrackingPatientFields().Entity;
                // The item is built the same way for new and existing patients. Only active
                // predefined comments enter its choice list, and a null IsActive counts as active
                // there.
                var item = new PatientDemographicsViewItemModel(
                    medicalRecordNumberInformationService,
                    _dateTimeInformationService,
                    new TrackingPatientFieldConfigurationSet { FieldConfigurations = configurableFields?.FieldConfigurations },
                    riskIndicators,
                    predefinedComments.Where(pc => pc.Value.IsActive != false)
                        .Select(pc => new BindableNameValueObject<string, Guid>(pc.Value.Text, pc.Key)).ToList(),
                    ContactsOfType(ContactRelationType.Pediatrician),
                    ContactsOfType(ContactRelationType.Audiologist));

                // Without a stored patient the item is never committed, so it stays new.
                if (patientInformation?.Patient != null)
                {
                    // Fill gets the texts of all predefined comments, inactive ones included, so
                    // comments already given still show their text.
                    Fill(item, patientInformation, predefinedComments.ToDictionary(pc => pc.Key, pc => pc.Value.Text), UserName);

                    // The loaded values become the originals, so the item starts unchanged and
                    // is no longer new.
                    item.Commit();
                }

                // The item is published only after it is fully filled, so bindings see the
                // finished item.
                SelectedItem = item;

                // The factory layouts are kept once, before a customised layout replaces them.
                if (!_isLayoutInitialized)
                {
                    // These are saved before any customised layout is restored and are guarded by
                    // the flag. A second InitializeAsync on the same instance therefore never
                    // records a customised layout as the factory one. A missing service leaves its
                    // buffer null.
                    _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
                    _uiFactoryRiskIndicatorGridLayout = RiskIndicatorGridControlSaveRestoreService?.SaveLayoutToBuffer();
                    _uiFactoryCommentGridLayout = CommentGridControlSaveRestoreService?.SaveLayoutToBuffer();
                    _isLayoutInitialized = true;
                }

                // A null or empty buffer restores nothing and leaves the control with whatever
                // layout it already has.
                if (_uiLayoutConfiguration.CustomizedFormLayout?.Length > 0)
                {
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
                }

                if (_uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout?.Length > 0)
                {
                    RiskIndicatorGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout);
                }

                if (_uiLayoutConfiguration.CustomizedCommentGridLayout?.Length > 0)
                {
                    CommentGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedCommentGridLayout);
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Copies the stored record into the item, field for field as SaveAsync reads them back.
        /// </summary>
        private static void Fill(PatientDemographicsViewItemModel item, DtoPatientInformation information,
            IDictionary<Guid, string> predefinedCommentTexts, Func<Guid?, string> userName)
        {
            // The caller passes only records whose Patient is set.
            var patient = information.Patient;
            // Ids and Modified values go into plain properties, while every editable field is set
            // through its Value.
            item.PatientId = patient.Id;
            item.PatientModified = patient.Modified;
            // A new record number object also rebuilds the masked and partially masked forms.
            item.UnMaskedPatientRecordNumber = new StateDataType<string>(patient.PatientRecordNumber);
            item.PatientHospitalId.Value = patient.HospitalId;
            item.PatientBirthFacilityId.Value = patient.BirthFacilityId;
            item.PatientBirthOrder.Value = patient.BirthOrder;
            item.PatientDischargeTimeStamp.Value = patient.DischargeTimeStamp;
            item.PatientDeceasedTimeStamp.Value = patient.DeceasedTimeStamp;
            item.PatientGestationalAge.Value = patient.GestationalAge;
            item.PatientRaceTypeId.Value = patient.RaceTypeId;
            item.PatientNurseryTypeId.Value = patient.NurseryTypeId;
            item.PatientConsentState.Value = patient.ConsentState;
            item.PatientNicuStatus.Value = patient.NicuStatus;
            item.PatientScreeningConsent.Value = patient.ScreeningConsent;
            item.PatientProtocol.Value = patient.Protocol;
            item.PatientTrackingConsent.Value = patient.TrackingConsent;
            item.PatientMedication.Value = patient.Medication;
            item.PatientPhysician.Value = patient.Physician;
            item.PatientPhysicianId.Value = patient.PhysicianId;
            item.PatientAudiologist.Value = patient.Audiologist;
            item.PatientAudiologistId.Value = patient.AudiologistId;
            item.PatientAudiologyReferral.Value = patient.AudiologyReferral;
            item.PatientReferralDate.Value = patient.ReferralTimeStamp;
            item.PatientReferralFrom.Value = patient.ReferralFrom;
            item.PatientReferralTo.Value = patient.ReferralTo;
            item.PatientReferralPhone.Value = patient.ReferralPhone;
            item.PatientPublicHealthServicesRejected.Value = patient.PublicHealthServiceRejected;
            item.PatientImportantRemark.Value = patient.ImportantRemark;

            var contact = information.PatientContact;
            // Without a contact record, the contact fields keep the values the new item started
            // with.
            if (contact != null)
            {
                item.PatientContactId = contact.Id;
                item.PatientContactModified = contact.Modified;
                item.PatientContactAlsoKnownAs.Value = contact.AlsoKnownAs;
                item.PatientContactFirstName1.Value = contact.Forename1;
                item.PatientContactLastName.Value = contact.Surname;
                item.PatientContactTitle.Value = contact.Title;
                item.PatientContactInitial.Value = contact.Initial;
                // SaveAsync stores a known time of birth with 1 second, a date alone at midnight.
                item.PatientContactDateOfBirth.Value = contact.DateOfBirth?.Date;
                // Example: a stored value at 14:20:01 fills both the date and the time of birth. A
                // value at 00:00:00 fills only the date and leaves the time null.
                item.PatientContactTimeOfBirth.Value = contact.DateOfBirth?.Second == 1 ? contact.DateOfBirth : null;
                item.PatientContactBirthLocation.Value = contact.BirthLocation;
                item.PatientContactNationalityCode.Value = contact.NationalityCode;
                item.PatientContactNationality.Value = contact.Nationality;
                item.PatientContactGender.Value = contact.Gender;
                item.PatientContactWeight.Value = contact.Weight;
                item.PatientContactHeight.Value = contact.Height;
            }

            // Only the id and Modified value of the patient's address are loaded. Without an
            // address, both take their type's default.
            item.PatientContactPrimaryAddressId = information.PatientContactAddress?.Id ?? default;
            item.PatientContactPrimaryAddressModified = information.PatientContactAddress?.Modified ?? default;

            var mother = information.MotherContact;
            if (mother != null)
            {
                item.MotherContactId = mother.Id;
                item.MotherContactModified = mother.Modified;
                item.MotherContactTitle.Value = mother.Title;
                item.MotherContactSocialSecurityNumber.Value = mother.SocialSecurityNumber;
                item.MotherContactMotherId.Value = mother.ExternalIdentifier;
                item.MotherContactFirstName1.Value = mother.Forename1;
                item.MotherContactLastName.Value = mother.Surname;
                item.MotherContactMaidenName.Value = mother.MaidenName;
                item.MotherContactDateOfBirth.Value = mother.DateOfBirth;
                item.MotherContactLanguageCode.Value = mother.LanguageCode;
                item.MotherContactEmail1.Value = mother.EMail1;
                item.MotherContactRaceTypeId.Value = mother.RaceTypeId;
                item.MotherContactEthnicity.Value = mother.Ethnicity;
                item.MotherContactEducationLevel.Value = mother.EducationLevel;
            }

            // The mother's address is read even when the mother contact is missing, and the
            // caregiver's address is handled the same way.
            var motherAddress = information.MotherContactAddress;
            if (motherAddress != null)
            {
                item.MotherContactPrimaryAddressId = motherAddress.Id;
                item.MotherContactPrimaryAddressModified = motherAddress.Modified;
                item.MotherContactPrimaryAddressAddress1.Value = motherAddress.Address1;
                item.MotherContactPrimaryAddressAddress2.Value = motherAddress.Address2;
                item.MotherContactPrimaryAddressState.Value = motherAddress.State;
                item.MotherContactPrimaryAddressZip.Value = motherAddress.Zip;
                item.MotherContactPrimaryAddressCity.Value = motherAddress.City;
                item.MotherContactPrimaryAddressPhone.Value = motherAddress.Phone;
                item.MotherContactPrimaryAddressCellPhone.Value = motherAddress.CellPhone;
                item.MotherContactPrimaryAddressCountry.Value = motherAddress.Country;
            }

            var caregiver = information.CaregiverContact;
            if (caregiver != null)
            {
                item.CaregiverContactId = caregiver.Id;
                item.CaregiverContactModified = caregiver.Modified;
                item.CaregiverContactTitle.Value = caregiver.Title;
                item.CaregiverContactSocialSecurityNumber.Value = caregiver.SocialSecurityNumber;
                item.CaregiverContactFirstName1.Value = caregiver.Forename1;
                item.CaregiverContactLastName.Value = caregiver.Surname;
                item.CaregiverContactLanguageCode.Value = caregiver.LanguageCode;
                item.CaregiverContactEmail1.Value = caregiver.EMail1;
            }

            var caregiverAddress = information.CaregiverContactAddress;
            if (caregiverAddress != null)
            {
                item.CaregiverContactPrimaryAddressId = caregiverAddress.Id;
                item.CaregiverContactPrimaryAddressModified = caregiverAddress.Modified;
                item.CaregiverContactPrimaryAddressAddress1.Value = caregiverAddress.Address1;
                item.CaregiverContactPrimaryAddressAddress2.Value = caregiverAddress.Address2;
                item.CaregiverContactPrimaryAddressState.Value = caregiverAddress.State;
                item.CaregiverContactPrimaryAddressZip.Value = caregiverAddress.Zip;
                item.CaregiverContactPrimaryAddressCity.Value = caregiverAddress.City;
                item.CaregiverContactPrimaryAddressPhone.Value = caregiverAddress.Phone;
                item.CaregiverContactPrimaryAddressCellPhone.Value = caregiverAddress.CellPhone;
                item.CaregiverContactPrimaryAddressCountry.Value = caregiverAddress.Country;
            }

            // Free texts keep their photo; a predefined comment shows its translated text.
            item.CommentList.Value = (information.FreeTextComments ?? Enumerable.Empty<CommentManagement.Model.FreeTextComment>())
                .Select(c => new PatientDemographicsComment(c.Id, null, c.Text, userName(c.UserAccountId), c.CreationDate, c.PhotoRawData))
                .Concat((information.PredefinedCommentAssociations ?? Enumerable.Empty<CommentManagement.Model.PredefinedCommentAssociation>())
                    .Select(a => new PatientDemographicsComment(a.AssociationId, a.PredefinedCommentId,
                        predefinedCommentTexts.TryGetValue(a.PredefinedCommentId, out var text) ? text : null,
                        userName(a.UserAccountId), a.CreationDate, null)))
                .OrderBy(c => c.CreationDate)
                .ToList();
        }
    }
}
