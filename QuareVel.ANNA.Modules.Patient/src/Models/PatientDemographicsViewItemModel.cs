/*
 * Holds the editable demographics of one patient, with most fields kept in StateDataType holders
 * that carry a current and an original value. Each holder's setter moves the PropertyChanged
 * subscription from the old holder to the new one. OnPropertyChanged then turns an edit inside a
 * holder into a change of the matching outer property, followed by MandatoryFields and IsChanged,
 * so bindings and the dirty flag follow the edit. The three record-number forms are kept in step
 * through the formatter's Format and Normalize, both when a holder is replaced and when its Value
 * changes. The constructor pairs each configured field with the property that edits it, and the
 * IDataErrorInfo indexer uses those pairs to check required fields and date order, writing
 * messages into each holder's ValidationError rather than returning them. Commit and Revert walk
 * the public properties by reflection and call the same-named method on the StateDataType values
 * and on each risk indicator.
 */
using DevExpress.Mvvm;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Infrastructure.FieldConfigurations;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ANNA.Modules.Patient.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using UserInterfaceStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;

namespace QuareVel.ANNA.Modules.Patient.Models
{
    /// <summary>
    /// Validated field by field through IDataErrorInfo. A binding asks the indexer about one
    /// property name, which refreshes ValidationError on the affected holders, and Error gathers
    /// the messages of all mapped holders. The indexer's own return value carries no message.
    /// </summary>
    public class PatientDemographicsViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        /// <summary>
        /// True only while the indexer is running. OnPropertyChanged returns at once while it is
        /// set, so any notification a holder raises while its ValidationError is written starts no
        /// record-number sync and no MandatoryFields or IsChanged notification. Both exits of the
        /// indexer reset it.
        /// </summary>
        private bool _isValidating;

        /// <summary>
        /// Supplies the Format and Normalize pair that keeps the three record-number holders in
        /// step, and the validation service applied to a non-empty required record number. The
        /// constructor throws on null.
        /// </summary>
        private readonly IMedicalRecordNumberInformationService _medicalRecordNumberInformationService;
        /// <summary>
        /// Only its Now is read, as the limit for the four future-date checks in the indexer. The
        /// constructor throws on null.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        /// <summary>
        /// One entry per configured field that maps to a property of this class: the field number
        /// and display name, paired with the property to read. Only properties in this list are
        /// validated by the indexer or reported by Error. Record number, physician and audiologist
        /// entries point at the composite properties rather than at the raw fields, the mother's
        /// e-mail and external identifier at the inputs of other names.
        /// </summary>
        private readonly List<((PatientFieldNumber FieldNumber, string DisplayName) FieldInformation, PropertyInfo FieldPropertyInformation)> _patientFieldNumberInfos;

        #region Properties

        /// <summary>
        /// The constructor sets this to true and Commit sets it to false. Revert leaves it as it
        /// is.
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// The patient's identity and modification stamp. Like the other Id and Modified pairs
        /// below, these are plain values rather than holders, so IsChanged, Commit and Revert never
        /// touch them.
        /// </summary>
        public Guid PatientId { get; set; } = Guid.Empty;
        public DateTime PatientModified { get; set; }

        public Guid PatientContactId { get; set; } = Guid.Empty;
        public DateTime PatientContactModified { get; set; }

        /// <summary>
        /// The address id and stamp for the patient contact. None of the tracked holders below
        /// belongs to a patient address, so these two are only carried along.
        /// </summary>
        public Guid PatientContactPrimaryAddressId { get; set; } = Guid.Empty;
        public DateTime PatientContactPrimaryAddressModified { get; set; }

        /// <summary>
        /// The mother's contact record. Its editable fields are the MotherContact holders further
        /// down.
        /// </summary>
        public Guid MotherContactId { get; set; } = Guid.Empty;
        public DateTime MotherContactModified { get; set; }

        /// <summary>
        /// Id and stamp of the mother's primary address, whose eight editable parts are the
        /// MotherContactPrimaryAddress holders.
        /// </summary>
        public Guid MotherContactPrimaryAddressId { get; set; } = Guid.Empty;
        public DateTime MotherContactPrimaryAddressModified { get; set; }

        /// <summary>
        /// The caregiver's contact record. Its editable fields are the CaregiverContact holders.
        /// </summary>
        public Guid CaregiverContactId { get; set; } = Guid.Empty;
        public DateTime CaregiverContactModified { get; set; }

        /// <summary>
        /// Id and stamp of the caregiver's primary address. Like the other ids, they start as
        /// Guid.Empty.
        /// </summary>
        public Guid CaregiverContactPrimaryAddressId { get; set; } = Guid.Empty;
        public DateTime CaregiverContactPrimaryAddressModified { get; set; }

        #region "Patient record number"

        /// <summary>
        /// The record number without formatting. Its setter and the next two form a cycle. Each one
        /// replaces another form only when a freshly computed copy differs in Value or
        /// OriginalValue, and those tests are what end the chain of nested setter calls.
        /// </summary>
        public StateDataType<string> UnMaskedPatientRecordNumber
        {
            // BindableBase.GetProperty returns null until the first assignment. The null checks in
            // all three record-number setters rely on this while the constructor is still creating
            // them.
            get => GetProperty(() => UnMaskedPatientRecordNumber);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (UnMaskedPatientRecordNumber != null)
                {
                    // The outgoing holder is read before SetProperty replaces it, so the handler
                    // comes off the object that is leaving. A replaced holder left attached would
                    // keep calling OnPropertyChanged, match no sender test and still raise
                    // MandatoryFields and IsChanged.
                    UnMaskedPatientRecordNumber.PropertyChanged -= OnPropertyChanged;
                }

                // SetProperty raises PropertyChanged for this name only when the reference
                // differs. Assigning the same instance again still detaches and reattaches the
                // handler, which leaves exactly one subscription.
                SetProperty(() => UnMaskedPatientRecordNumber, value);

                // Subscribe to new property model changed events
                if (UnMaskedPatientRecordNumber != null)
                {
                    // Without this subscription, an edit of the new holder's Value would never
                    // reach OnPropertyChanged and would not be mirrored into the masked form.
                    UnMaskedPatientRecordNumber.PropertyChanged += OnPropertyChanged;
                }

                // Update the masked and partially masked medical record number
                if (UnMaskedPatientRecordNumber == null)
                {
                    MaskedPatientRecordNumber = null;
                    PartiallyMaskedPatientRecordNumber = null;
                }
                else if (MaskedPatientRecordNumber != null)
                {
                    // Both Value and OriginalValue are formatted, so the masked copy carries the
                    // original number as well as the current one. On the constructor's first call
                    // the masked holder is still null, so this branch does nothing until the other
                    // forms exist.
                    var maskedPatientRecordNumber = new StateDataType<string>(
                        _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(UnMaskedPatientRecordNumber.Value),
                        _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(UnMaskedPatientRecordNumber.OriginalValue));

                    // Replacing the masked holder re-enters its setter, which normalizes back into
                    // this one. If Format turns x into y and Normalize turns y back into x, the
                    // masked setter finds nothing to change and the chain stops after one round.
                    if ((MaskedPatientRecordNumber.Value != maskedPatientRecordNumber.Value)
                        || (MaskedPatientRecordNumber.OriginalValue != maskedPatientRecordNumber.OriginalValue))
                    {
                        MaskedPatientRecordNumber = maskedPatientRecordNumber;
                    }

                    // Runs after the masked holder may have been replaced, so the partially masked
                    // copy comes from the updated masked values.
                    if (PartiallyMaskedPatientRecordNumber != null)
                    {
                        // The partially masked form is a straight copy of the masked Value and
                        // OriginalValue. It is not formatted separately.
                        var partiallyMaskedPatientRecordNumber = new StateDataType<string>(
                            MaskedPatientRecordNumber.Value, MaskedPatientRecordNumber.OriginalValue);
                        if ((PartiallyMaskedPatientRecordNumber.Value != partiallyMaskedPatientRecordNumber.Value)
                            || (PartiallyMaskedPatientRecordNumber.OriginalValue != partiallyMaskedPatientRecordNumber.OriginalValue))
                        {
                            PartiallyMaskedPatientRecordNumber = partiallyMaskedPatientRecordNumber;
                        }
                    }
                }

                // Replacing a holder can change IsChanged without any event from inside the new
                // holder, so it is raised here.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The formatted record number. Replacing it normalizes back into the unmasked form and
        /// copies into the partially masked form.
        /// </summary>
        public StateDataType<string> MaskedPatientRecordNumber
        {
            get => GetProperty(() => MaskedPatientRecordNumber);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MaskedPatientRecordNumber != null)
                {
                    MaskedPatientRecordNumber.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MaskedPatientRecordNumber, value);

                // Subscribe to new property model changed events
                if (MaskedPatientRecordNumber != null)
                {
                    MaskedPatientRecordNumber.PropertyChanged += OnPropertyChanged;
                }

                // Update the unmasked and partially masked medical record number
                if (MaskedPatientRecordNumber == null)
                {
                    UnMaskedPatientRecordNumber = null;
                    PartiallyMaskedPatientRecordNumber = null;
                }
                else 
                {
                    // The constructor assigns the unmasked form first. On the constructor's call
                    // for this holder, the unmasked holder is replaced only if Normalize of the
                    // empty string is not itself empty.
                    if (UnMaskedPatientRecordNumber != null)
                    {
                        // Normalize is applied to OriginalValue as well as to Value, so the
                        // unmasked copy keeps the masked form's original number.
                        var unMaskedPatientRecordNumber = new StateDataType<string>(
                            _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(MaskedPatientRecordNumber.Value),
                            _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(MaskedPatientRecordNumber.OriginalValue));

                        // Skipping an equal copy stops the reverse trip. Without this test,
                        // replacing the unmasked form would format back into this holder, and the
                        // two setters could keep replacing each other.
                        if ((UnMaskedPatientRecordNumber.Value != unMaskedPatientRecordNumber.Value)
                            || (UnMaskedPatientRecordNumber.OriginalValue != unMaskedPatientRecordNumber.OriginalValue))
                        {
                            UnMaskedPatientRecordNumber = unMaskedPatientRecordNumber;
                        }
                    }
                }

                // This copy step sits outside the null branch but needs both holders itself. On
                // the constructor's call the partially masked holder does not exist yet, so
                // nothing is copied.
                if (MaskedPatientRecordNumber != null && PartiallyMaskedPatientRecordNumber != null)
                {
                    var partiallyMaskedPatientRecordNumber = new StateDataType<string>(
                        MaskedPatientRecordNumber.Value, MaskedPatientRecordNumber.OriginalValue);
                    if ((PartiallyMaskedPatientRecordNumber.Value != partiallyMaskedPatientRecordNumber.Value)
                        || (PartiallyMaskedPatientRecordNumber.OriginalValue != partiallyMaskedPatientRecordNumber.OriginalValue))
                    {
                        PartiallyMaskedPatientRecordNumber = partiallyMaskedPatientRecordNumber;
                    }
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The record-number form that InitializeFieldInfoDictionary binds to the
        /// PatientRecordNumber field. The required check and the validation service both read it,
        /// and IsChanged judges the record number from this holder alone.
        /// </summary>
        public StateDataType<string> PartiallyMaskedPatientRecordNumber
        {
            get => GetProperty(() => PartiallyMaskedPatientRecordNumber);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PartiallyMaskedPatientRecordNumber != null)
                {
                    PartiallyMaskedPatientRecordNumber.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PartiallyMaskedPatientRecordNumber, value);

                // Subscribe to new property model changed events
                if (PartiallyMaskedPatientRecordNumber != null)
                {
                    PartiallyMaskedPatientRecordNumber.PropertyChanged += OnPropertyChanged;
                }

                // Update the unmasked and masked medical record number
                if (PartiallyMaskedPatientRecordNumber == null)
                {
                    MaskedPatientRecordNumber = null;
                    UnMaskedPatientRecordNumber = null;
                }
                else 
                {
                    // Derives both other forms from this holder's own values, using Normalize for
                    // the unmasked one and Format for the masked one.
                    if (UnMaskedPatientRecordNumber != null)
                    {
                        var unmaskedPatientRecordNumber = new StateDataType<string>(
                            _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(PartiallyMaskedPatientRecordNumber.Value),
                            _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(PartiallyMaskedPatientRecordNumber.OriginalValue));

                        if ((UnMaskedPatientRecordNumber.Value != unmaskedPatientRecordNumber.Value)
                            || (UnMaskedPatientRecordNumber.OriginalValue != unmaskedPatientRecordNumber.OriginalValue))
                        {
                            UnMaskedPatientRecordNumber = unmaskedPatientRecordNumber;
                        }
                    }

                    // Replacing the masked holder here re-enters its setter, which normalizes into
                    // the unmasked form and may copy back into this holder. Every one of these
                    // steps replaces a holder only on a difference.
                    if (MaskedPatientRecordNumber != null)
                    {
                        var maskedPatientRecordNumber = new StateDataType<string>(
                            _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(PartiallyMaskedPatientRecordNumber.Value),
                            _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(PartiallyMaskedPatientRecordNumber.OriginalValue));

                        if ((MaskedPatientRecordNumber.Value != maskedPatientRecordNumber.Value)
                            || (MaskedPatientRecordNumber.OriginalValue != maskedPatientRecordNumber.OriginalValue))
                        {
                            MaskedPatientRecordNumber = maskedPatientRecordNumber;
                        }
                    }
                }

                // Raised after all the syncing, so a view reads IsChanged once all three forms are
                // settled.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        #endregion

        /// <summary>
        /// Like every tracked field below, the value sits in a StateDataType. Edits of its inner
        /// Value reach OnPropertyChanged through the subscription this setter moves, and the setter
        /// itself handles only replacement of the whole holder. It starts as "", which a required
        /// check counts as missing.
        /// </summary>
        public StateDataType<string> PatientHospitalId
        {
            get => GetProperty(() => PatientHospitalId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientHospitalId != null)
                {
                    PatientHospitalId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientHospitalId, value);

                // Subscribe to new property model changed events
                if (PatientHospitalId != null)
                {
                    PatientHospitalId.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// A Guid? holder that starts as null. For a required check any non-null value counts as
        /// filled, Guid.Empty included, because only string holders are tested for emptiness.
        /// </summary>
        public StateDataType<Guid?> PatientBirthFacilityId
        {
            get => GetProperty(() => PatientBirthFacilityId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientBirthFacilityId != null)
                {
                    PatientBirthFacilityId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientBirthFacilityId, value);

                // Subscribe to new property model changed events
                if (PatientBirthFacilityId != null)
                {
                    PatientBirthFacilityId.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Kept as text. A required check counts null and "" as missing, but a string of spaces as
        /// present, because only string.IsNullOrEmpty is applied.
        /// </summary>
        public StateDataType<string> PatientBirthOrder
        {
            get => GetProperty(() => PatientBirthOrder);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientBirthOrder != null)
                {
                    PatientBirthOrder.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientBirthOrder, value);

                // Subscribe to new property model changed events
                if (PatientBirthOrder != null)
                {
                    PatientBirthOrder.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Starts as "". IsChanged checks it in the patient-contact group, and OnPropertyChanged
        /// re-raises its name when its Value changes.
        /// </summary>
        public StateDataType<string> PatientContactFirstName1
        {
            get => GetProperty(() => PatientContactFirstName1);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactFirstName1 != null)
                {
                    PatientContactFirstName1.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactFirstName1, value);

                // Subscribe to new property model changed events
                if (PatientContactFirstName1 != null)
                {
                    PatientContactFirstName1.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// A configured field reaches a holder such as this one only through
        /// InitializeFieldInfoDictionary's lookup by property name. Renaming the property therefore
        /// takes that field out of validation and out of MandatoryFields without any error.
        /// </summary>
        public StateDataType<string> PatientContactLastName
        {
            get => GetProperty(() => PatientContactLastName);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactLastName != null)
                {
                    PatientContactLastName.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactLastName, value);

                // Subscribe to new property model changed events
                if (PatientContactLastName != null)
                {
                    PatientContactLastName.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        /// <summary>
        /// An optional second name for the patient, held as its own text holder and tracked
        /// separately from the first and last names.
        /// </summary>
        public StateDataType<string> PatientContactAlsoKnownAs
        {
            get => GetProperty(() => PatientContactAlsoKnownAs);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactAlsoKnownAs != null)
                {
                    PatientContactAlsoKnownAs.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactAlsoKnownAs, value);

                // Subscribe to new property model changed events
                if (PatientContactAlsoKnownAs != null)
                {
                    PatientContactAlsoKnownAs.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Covered by the indexer's date rules. It gets PatientDemographics_DoBInFuture when it
        /// lies after the time service's Now, and it is the reference for the mother's birth date
        /// and for the discharge and deceased stamps.
        /// </summary>
        public StateDataType<DateTime?> PatientContactDateOfBirth
        {
            get => GetProperty(() => PatientContactDateOfBirth);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactDateOfBirth != null)
                {
                    PatientContactDateOfBirth.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactDateOfBirth, value);

                // Subscribe to new property model changed events
                if (PatientContactDateOfBirth != null)
                {
                    PatientContactDateOfBirth.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// A DateTime? holder separate from the date of birth. The indexer's date rules don't read
        /// it.
        /// </summary>
        public StateDataType<DateTime?> PatientContactTimeOfBirth
        {
            get => GetProperty(() => PatientContactTimeOfBirth);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactTimeOfBirth != null)
                {
                    PatientContactTimeOfBirth.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactTimeOfBirth, value);

                // Subscribe to new property model changed events
                if (PatientContactTimeOfBirth != null)
                {
                    PatientContactTimeOfBirth.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Free text that starts as "". Apart from a required check, nothing here validates it.
        /// </summary>
        public StateDataType<string> PatientContactBirthLocation
        {
            get => GetProperty(() => PatientContactBirthLocation);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactBirthLocation != null)
                {
                    PatientContactBirthLocation.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactBirthLocation, value);

                // Subscribe to new property model changed events
                if (PatientContactBirthLocation != null)
                {
                    PatientContactBirthLocation.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The code and the text form of nationality are two independent holders. Nothing here
        /// keeps them in step, and each is tracked and re-raised on its own.
        /// </summary>
        public StateDataType<string> PatientContactNationalityCode
        {
            get => GetProperty(() => PatientContactNationalityCode);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactNationalityCode != null)
                {
                    PatientContactNationalityCode.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactNationalityCode, value);

                // Subscribe to new property model changed events
                if (PatientContactNationalityCode != null)
                {
                    PatientContactNationalityCode.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> PatientContactNationality
        {
            get => GetProperty(() => PatientContactNationality);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactNationality != null)
                {
                    PatientContactNationality.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactNationality, value);

                // Subscribe to new property model changed events
                if (PatientContactNationality != null)
                {
                    PatientContactNationality.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        /// <summary>
        /// Flagged with Common_InvalidDate when it lies after Now or before the patient's date of
        /// birth. A deceased stamp earlier than this one is flagged on the deceased holder, not
        /// here.
        /// </summary>
        public StateDataType<DateTime?> PatientDischargeTimeStamp
        {
            get => GetProperty(() => PatientDischargeTimeStamp);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientDischargeTimeStamp != null)
                {
                    PatientDischargeTimeStamp.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientDischargeTimeStamp, value);

                // Subscribe to new property model changed events
                if (PatientDischargeTimeStamp != null)
                {
                    PatientDischargeTimeStamp.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Can fail three rules: after Now, before the date of birth, or before the discharge
        /// stamp. All three write Common_InvalidDate, so it shows the same text whichever fails.
        /// </summary>
        public StateDataType<DateTime?> PatientDeceasedTimeStamp
        {
            get => GetProperty(() => PatientDeceasedTimeStamp);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientDeceasedTimeStamp != null)
                {
                    PatientDeceasedTimeStamp.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientDeceasedTimeStamp, value);

                // Subscribe to new property model changed events
                if (PatientDeceasedTimeStamp != null)
                {
                    PatientDeceasedTimeStamp.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// A whole number or null. As a non-string holder, any value counts as filled for a
        /// required check, 0 included.
        /// </summary>
        public StateDataType<int?> PatientGestationalAge
        {
            get => GetProperty(() => PatientGestationalAge);
            set

            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientGestationalAge != null)
                {
                    PatientGestationalAge.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientGestationalAge, value);

                // Subscribe to new property model changed events
                if (PatientGestationalAge != null)
                {
                    PatientGestationalAge.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Starts as null, so a required gender stays missing until one is picked.
        /// </summary>
        public StateDataType<Gender?> PatientContactGender
        {
            get => GetProperty(() => PatientContactGender);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactGender != null)
                {
                    PatientContactGender.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactGender, value);

                // Subscribe to new property model changed events
                if (PatientContactGender != null)
                {
                    PatientContactGender.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// A nullable enum holder that starts as null. Only the screening and tracking consents
        /// below start with a value.
        /// </summary>
        public StateDataType<ConsentStatus?> PatientConsentState
        {
            get => GetProperty(() => PatientConsentState);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientConsentState != null)
                {
                    PatientConsentState.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientConsentState, value);

                // Subscribe to new property model changed events
                if (PatientConsentState != null)
                {
                    PatientConsentState.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
      
        /// <summary>
        /// Starts as null. OnPropertyChanged re-raises its name after an edit of its Value.
        /// </summary>
        public StateDataType<NicuStatus?> PatientNicuStatus
        {
            get => GetProperty(() => PatientNicuStatus);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientNicuStatus != null)
                {
                    PatientNicuStatus.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientNicuStatus, value);

                // Subscribe to new property model changed events
                if (PatientNicuStatus != null)
                {
                    PatientNicuStatus.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
       
        /// <summary>
        /// The property has the same name as its enum type. It starts as null and is tracked like
        /// the other patient holders.
        /// </summary>
        public StateDataType<PatientProtocol?> PatientProtocol
        {
            get => GetProperty(() => PatientProtocol);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientProtocol != null)
                {
                    PatientProtocol.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientProtocol, value);

                // Subscribe to new property model changed events
                if (PatientProtocol != null)
                {
                    PatientProtocol.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Together with tracking consent, one of the two enum holders that start non-null, so both
        /// pass a required check on a fresh item before anyone touches them.
        /// </summary>
        public StateDataType<ScreeningConsentType?> PatientScreeningConsent
        {
            get => GetProperty(() => PatientScreeningConsent);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientScreeningConsent != null)
                {
                    PatientScreeningConsent.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientScreeningConsent, value);

                // Subscribe to new property model changed events
                if (PatientScreeningConsent != null)
                {
                    PatientScreeningConsent.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Starts at NoTracking, so a required check finds a value from the start.
        /// </summary>
        public StateDataType<TrackingConsentType?> PatientTrackingConsent
        {
            get => GetProperty(() => PatientTrackingConsent);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientTrackingConsent != null)
                {
                    PatientTrackingConsent.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientTrackingConsent, value);

                // Subscribe to new property model changed events
                if (PatientTrackingConsent != null)
                {
                    PatientTrackingConsent.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        /// <summary>
        /// The Guid of a chosen type, starting as null. A required check fails until some value is
        /// set.
        /// </summary>
        public StateDataType<Guid?> PatientRaceTypeId
        {
            get => GetProperty(() => PatientRaceTypeId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientRaceTypeId != null)
                {
                    PatientRaceTypeId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientRaceTypeId, value);

                // Subscribe to new property model changed events
                if (PatientRaceTypeId != null)
                {
                    PatientRaceTypeId.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Starts as null. As with the other Guid? holders, any non-null value satisfies a required
        /// check.
        /// </summary>
        public StateDataType<Guid?> PatientNurseryTypeId
        {
            get => GetProperty(() => PatientNurseryTypeId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientNurseryTypeId != null)
                {
                    PatientNurseryTypeId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientNurseryTypeId, value);

                // Subscribe to new property model changed events
                if (PatientNurseryTypeId != null)
                {
                    PatientNurseryTypeId.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
       
        /// <summary>
        /// Title text that starts as "". It is tracked in IsChanged and re-raised by
        /// OnPropertyChanged like the other contact holders.
        /// </summary>
        public StateDataType<string> PatientContactTitle
        {
            get => GetProperty(() => PatientContactTitle);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactTitle != null)
                {
                    PatientContactTitle.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactTitle, value);

                // Subscribe to new property model changed events
                if (PatientContactTitle != null)
                {
                    PatientContactTitle.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// A single text holder. Nothing here limits its length or format.
        /// </summary>
        public StateDataType<string> PatientContactInitial
        {
            get => GetProperty(() => PatientContactInitial);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactInitial != null)
                {
                    PatientContactInitial.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactInitial, value);

                // Subscribe to new property model changed events
                if (PatientContactInitial != null)
                {
                    PatientContactInitial.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Kept as text, so a required check asks only for a non-empty string. No number parsing or
        /// range check happens here.
        /// </summary>
        public StateDataType<string> PatientContactWeight
        {
            get => GetProperty(() => PatientContactWeight);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactWeight != null)
                {
                    PatientContactWeight.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactWeight, value);

                // Subscribe to new property model changed events
                if (PatientContactWeight != null)
                {
                    PatientContactWeight.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Like the weight, free text with no numeric check. It starts as "".
        /// </summary>
        public StateDataType<string> PatientContactHeight
        {
            get => GetProperty(() => PatientContactHeight);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientContactHeight != null)
                {
                    PatientContactHeight.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientContactHeight, value);

                // Subscribe to new property model changed events
                if (PatientContactHeight != null)
                {
                    PatientContactHeight.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Begins the mother's holders. Each one is checked in IsChanged and has its own branch in
        /// OnPropertyChanged.
        /// </summary>
        public StateDataType<string> MotherContactTitle
        {
            get => GetProperty(() => MotherContactTitle);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactTitle != null)
                {
                    MotherContactTitle.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactTitle, value);

                // Subscribe to new property model changed events
                if (MotherContactTitle != null)
                {
                    MotherContactTitle.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Text with no format check here. Only emptiness matters when it is required.
        /// </summary>
        public StateDataType<string> MotherContactSocialSecurityNumber
        {
            get => GetProperty(() => MotherContactSocialSecurityNumber);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactSocialSecurityNumber != null)
                {
                    MotherContactSocialSecurityNumber.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactSocialSecurityNumber, value);

                // Subscribe to new property model changed events
                if (MotherContactSocialSecurityNumber != null)
                {
                    MotherContactSocialSecurityNumber.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactMotherId
        {
            get => GetProperty(() => MotherContactMotherId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactMotherId != null)
                {
                    MotherContactMotherId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactMotherId, value);

                // Subscribe to new property model changed events
                if (MotherContactMotherId != null)
                {
                    MotherContactMotherId.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The mother's first name, a string holder starting as "".
        /// </summary>
        public StateDataType<string> MotherContactFirstName1
        {
            get => GetProperty(() => MotherContactFirstName1);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactFirstName1 != null)
                {
                    MotherContactFirstName1.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactFirstName1, value);

                // Subscribe to new property model changed events
                if (MotherContactFirstName1 != null)
                {
                    MotherContactFirstName1.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactLastName
        {
            get => GetProperty(() => MotherContactLastName);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactLastName != null)
                {
                    MotherContactLastName.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactLastName, value);

                // Subscribe to new property model changed events
                if (MotherContactLastName != null)
                {
                    MotherContactLastName.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Tracked only for the mother. The patient and the caregiver have no maiden-name holder.
        /// </summary>
        public StateDataType<string> MotherContactMaidenName
        {
            get => GetProperty(() => MotherContactMaidenName);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactMaidenName != null)
                {
                    MotherContactMaidenName.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactMaidenName, value);

                // Subscribe to new property model changed events
                if (MotherContactMaidenName != null)
                {
                    MotherContactMaidenName.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Gets PatientDemographics_DoBInFuture when it lies after Now, and then
        /// PatientDemographics_MotherBornAfterChild when it is later than the child's date. For
        /// example, a mother dated one day after the child ends with the second message, even if
        /// the first was written just before.
        /// </summary>
        public StateDataType<DateTime?> MotherContactDateOfBirth
        {
            get => GetProperty(() => MotherContactDateOfBirth);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactDateOfBirth != null)
                {
                    MotherContactDateOfBirth.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactDateOfBirth, value);

                // Subscribe to new property model changed events
                if (MotherContactDateOfBirth != null)
                {
                    MotherContactDateOfBirth.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Language as a code string. A required check needs only a non-empty value.
        /// </summary>
        public StateDataType<string> MotherContactLanguageCode
        {
            get => GetProperty(() => MotherContactLanguageCode);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactLanguageCode != null)
                {
                    MotherContactLanguageCode.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactLanguageCode, value);

                // Subscribe to new property model changed events
                if (MotherContactLanguageCode != null)
                {
                    MotherContactLanguageCode.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        /// <summary>
        /// Starts as null and counts as filled once any Guid is set.
        /// </summary>
        public StateDataType<Guid?> MotherContactRaceTypeId
        {
            get => GetProperty(() => MotherContactRaceTypeId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactRaceTypeId != null)
                {
                    MotherContactRaceTypeId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactRaceTypeId, value);

                // Subscribe to new property model changed events
                if (MotherContactRaceTypeId != null)
                {
                    MotherContactRaceTypeId.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Nullable enum holder. A required check fails only while it is null.
        /// </summary>
        public StateDataType<Ethnicity?> MotherContactEthnicity
        {
            get => GetProperty(() => MotherContactEthnicity);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactEthnicity != null)
                {
                    MotherContactEthnicity.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactEthnicity, value);

                // Subscribe to new property model changed events
                if (MotherContactEthnicity != null)
                {
                    MotherContactEthnicity.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Starts as null. Only the mother has an education level among the contacts here.
        /// </summary>
        public StateDataType<EducationLevel?> MotherContactEducationLevel
        {
            get => GetProperty(() => MotherContactEducationLevel);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactEducationLevel != null)
                {
                    MotherContactEducationLevel.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactEducationLevel, value);

                // Subscribe to new property model changed events
                if (MotherContactEducationLevel != null)
                {
                    MotherContactEducationLevel.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Only emptiness is checked when it is required. The text is not checked for the form of
        /// an address.
        /// </summary>
        public StateDataType<string> MotherContactEmail1
        {
            get => GetProperty(() => MotherContactEmail1);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactEmail1 != null)
                {
                    MotherContactEmail1.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactEmail1, value);

                // Subscribe to new property model changed events
                if (MotherContactEmail1 != null)
                {
                    MotherContactEmail1.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The first of the mother's eight primary address holders: two address lines, zip, city,
        /// phone, cell phone, state and country. Each starts as "".
        /// </summary>
        public StateDataType<string> MotherContactPrimaryAddressAddress1
        {
            get => GetProperty(() => MotherContactPrimaryAddressAddress1);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressAddress1 != null)
                {
                    MotherContactPrimaryAddressAddress1.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressAddress1, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressAddress1 != null)
                {
                    MotherContactPrimaryAddressAddress1.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactPrimaryAddressAddress2
        {
            get => GetProperty(() => MotherContactPrimaryAddressAddress2);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressAddress2 != null)
                {
                    MotherContactPrimaryAddressAddress2.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressAddress2, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressAddress2 != null)
                {
                    MotherContactPrimaryAddressAddress2.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactPrimaryAddressZip
        {
            get => GetProperty(() => MotherContactPrimaryAddressZip);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressZip != null)
                {
                    MotherContactPrimaryAddressZip.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressZip, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressZip != null)
                {
                    MotherContactPrimaryAddressZip.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactPrimaryAddressCity
        {
            get => GetProperty(() => MotherContactPrimaryAddressCity);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressCity != null)
                {
                    MotherContactPrimaryAddressCity.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressCity, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressCity != null)
                {
                    MotherContactPrimaryAddressCity.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Phone numbers are held as text. Nothing here checks digits or format.
        /// </summary>
        public StateDataType<string> MotherContactPrimaryAddressPhone
        {
            get => GetProperty(() => MotherContactPrimaryAddressPhone);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressPhone != null)
                {
                    MotherContactPrimaryAddressPhone.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressPhone, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressPhone != null)
                {
                    MotherContactPrimaryAddressPhone.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactPrimaryAddressCellPhone
        {
            get => GetProperty(() => MotherContactPrimaryAddressCellPhone);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressCellPhone != null)
                {
                    MotherContactPrimaryAddressCellPhone.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressCellPhone, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressCellPhone != null)
                {
                    MotherContactPrimaryAddressCellPhone.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactPrimaryAddressState
        {
            get => GetProperty(() => MotherContactPrimaryAddressState);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressState != null)
                {
                    MotherContactPrimaryAddressState.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressState, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressState != null)
                {
                    MotherContactPrimaryAddressState.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> MotherContactPrimaryAddressCountry
        {
            get => GetProperty(() => MotherContactPrimaryAddressCountry);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (MotherContactPrimaryAddressCountry != null)
                {
                    MotherContactPrimaryAddressCountry.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => MotherContactPrimaryAddressCountry, value);

                // Subscribe to new property model changed events
                if (MotherContactPrimaryAddressCountry != null)
                {
                    MotherContactPrimaryAddressCountry.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The caregiver has no date of birth, maiden name, race, ethnicity or education holders.
        /// Its fields are title, number, names, language, e-mail and eight address parts.
        /// </summary>
        public StateDataType<string> CaregiverContactTitle
        {
            get => GetProperty(() => CaregiverContactTitle);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactTitle != null)
                {
                    CaregiverContactTitle.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactTitle, value);

                // Subscribe to new property model changed events
                if (CaregiverContactTitle != null)
                {
                    CaregiverContactTitle.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Text that starts as "". Like the mother's, it is not checked for format.
        /// </summary>
        public StateDataType<string> CaregiverContactSocialSecurityNumber
        {
            get => GetProperty(() => CaregiverContactSocialSecurityNumber);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactSocialSecurityNumber != null)
                {
                    CaregiverContactSocialSecurityNumber.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactSocialSecurityNumber, value);

                // Subscribe to new property model changed events
                if (CaregiverContactSocialSecurityNumber != null)
                {
                    CaregiverContactSocialSecurityNumber.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        /// <summary>
        /// The caregiver's first name. IsChanged checks it in the caregiver group.
        /// </summary>
        public StateDataType<string> CaregiverContactFirstName1
        {
            get => GetProperty(() => CaregiverContactFirstName1);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactFirstName1 != null)
                {
                    CaregiverContactFirstName1.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactFirstName1, value);

                // Subscribe to new property model changed events
                if (CaregiverContactFirstName1 != null)
                {
                    CaregiverContactFirstName1.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactLastName
        {
            get => GetProperty(() => CaregiverContactLastName);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactLastName != null)
                {
                    CaregiverContactLastName.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactLastName, value);

                // Subscribe to new property model changed events
                if (CaregiverContactLastName != null)
                {
                    CaregiverContactLastName.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactLanguageCode
        {
            get => GetProperty(() => CaregiverContactLanguageCode);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactLanguageCode != null)
                {
                    CaregiverContactLanguageCode.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactLanguageCode, value);

                // Subscribe to new property model changed events
                if (CaregiverContactLanguageCode != null)
                {
                    CaregiverContactLanguageCode.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
       
        /// <summary>
        /// When required, a non-empty value is enough.
        /// </summary>
        public StateDataType<string> CaregiverContactEmail1
        {
            get => GetProperty(() => CaregiverContactEmail1);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactEmail1 != null)
                {
                    CaregiverContactEmail1.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactEmail1, value);

                // Subscribe to new property model changed events
                if (CaregiverContactEmail1 != null)
                {
                    CaregiverContactEmail1.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
      
        /// <summary>
        /// The caregiver's eight address holders, the same parts as the mother's in a different
        /// order. Since IsChanged stops at the first changed holder, the order has no effect on its
        /// result.
        /// </summary>
        public StateDataType<string> CaregiverContactPrimaryAddressAddress1
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressAddress1);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressAddress1 != null)
                {
                    CaregiverContactPrimaryAddressAddress1.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressAddress1, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressAddress1 != null)
                {
                    CaregiverContactPrimaryAddressAddress1.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactPrimaryAddressAddress2
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressAddress2);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressAddress2 != null)
                {
                    CaregiverContactPrimaryAddressAddress2.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressAddress2, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressAddress2 != null)
                {
                    CaregiverContactPrimaryAddressAddress2.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactPrimaryAddressPhone
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressPhone);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressPhone != null)
                {
                    CaregiverContactPrimaryAddressPhone.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressPhone, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressPhone != null)
                {
                    CaregiverContactPrimaryAddressPhone.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactPrimaryAddressZip
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressZip);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressZip != null)
                {
                    CaregiverContactPrimaryAddressZip.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressZip, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressZip != null)
                {
                    CaregiverContactPrimaryAddressZip.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactPrimaryAddressCity
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressCity);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressCity != null)
                {
                    CaregiverContactPrimaryAddressCity.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressCity, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressCity != null)
                {
                    CaregiverContactPrimaryAddressCity.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactPrimaryAddressCellPhone
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressCellPhone);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressCellPhone != null)
                {
                    CaregiverContactPrimaryAddressCellPhone.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressCellPhone, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressCellPhone != null)
                {
                    CaregiverContactPrimaryAddressCellPhone.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactPrimaryAddressState
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressState);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressState != null)
                {
                    CaregiverContactPrimaryAddressState.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressState, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressState != null)
                {
                    CaregiverContactPrimaryAddressState.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> CaregiverContactPrimaryAddressCountry
        {
            get => GetProperty(() => CaregiverContactPrimaryAddressCountry);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CaregiverContactPrimaryAddressCountry != null)
                {
                    CaregiverContactPrimaryAddressCountry.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CaregiverContactPrimaryAddressCountry, value);

                // Subscribe to new property model changed events
                if (CaregiverContactPrimaryAddressCountry != null)
                {
                    CaregiverContactPrimaryAddressCountry.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Three-state: null until set. A required check counts false as filled, because only null
        /// fails for non-string holders.
        /// </summary>
        public StateDataType<bool?> PatientAudiologyReferral
        {
            get => GetProperty(() => PatientAudiologyReferral);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientAudiologyReferral != null)
                {
                    PatientAudiologyReferral.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientAudiologyReferral, value);

                // Subscribe to new property model changed events
                if (PatientAudiologyReferral != null)
                {
                    PatientAudiologyReferral.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Not among the indexer's date rules, so only a required check applies to it.
        /// </summary>
        public StateDataType<DateTime?> PatientReferralDate
        {
            get => GetProperty(() => PatientReferralDate);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientReferralDate != null)
                {
                    PatientReferralDate.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientReferralDate, value);

                // Subscribe to new property model changed events
                if (PatientReferralDate != null)
                {
                    PatientReferralDate.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The referral texts all start as "" and count as missing for a required check until
        /// something is typed.
        /// </summary>
        public StateDataType<string> PatientReferralTo
        {
            get => GetProperty(() => PatientReferralTo);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientReferralTo != null)
                {
                    PatientReferralTo.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientReferralTo, value);

                // Subscribe to new property model changed events
                if (PatientReferralTo != null)
                {
                    PatientReferralTo.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> PatientReferralFrom
        {
            get => GetProperty(() => PatientReferralFrom);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientReferralFrom != null)
                {
                    PatientReferralFrom.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientReferralFrom, value);

                // Subscribe to new property model changed events
                if (PatientReferralFrom != null)
                {
                    PatientReferralFrom.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public StateDataType<string> PatientReferralPhone
        {
            get => GetProperty(() => PatientReferralPhone);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientReferralPhone != null)
                {
                    PatientReferralPhone.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientReferralPhone, value);

                // Subscribe to new property model changed events
                if (PatientReferralPhone != null)
                {
                    PatientReferralPhone.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Free text that starts as "", tracked like the referral fields.
        /// </summary>
        public StateDataType<string> PatientMedication
        {
            get => GetProperty(() => PatientMedication);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientMedication != null)
                {
                    PatientMedication.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientMedication, value);

                // Subscribe to new property model changed events
                if (PatientMedication != null)
                {
                    PatientMedication.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Name and Guid pairs used to turn typed physician text into an id. A plain list that is
        /// not tracked, committed or reverted. It may be null, since the edit value's getter and
        /// setter reach it through ?.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Guid>> Pediatricians
        {
            get => GetProperty(() => Pediatricians);
            set => SetProperty(() => Pediatricians, value);
        }

        /// <summary>
        /// The free-text physician name. It is used only when the typed text matches no
        /// pediatrician, and the edit value's setter nulls it whenever an id is chosen.
        /// </summary>
        public StateDataType<string> PatientPhysician
        {
            get => GetProperty(() => PatientPhysician);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientPhysician != null)
                {
                    PatientPhysician.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientPhysician, value);

                // Subscribe to new property model changed events
                if (PatientPhysician != null)
                {
                    PatientPhysician.PropertyChanged += OnPropertyChanged;
                }

                //required here to ensure else/view gets updated also
                RaisePropertyChanged(nameof(IsChanged));
                RaisePropertyChanged(nameof(PatientPhysicianEditValue));
            }
        }

        /// <summary>
        /// The chosen pediatrician's Guid. The edit value's setter writes null here when free text
        /// is entered instead.
        /// </summary>
        public StateDataType<Guid?> PatientPhysicianId
        {
            get => GetProperty(() => PatientPhysicianId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientPhysicianId != null)
                {
                    PatientPhysicianId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientPhysicianId, value);

                // Subscribe to new property model changed events
                if (PatientPhysicianId != null)
                {
                    PatientPhysicianId.PropertyChanged += OnPropertyChanged;
                }

                //required here to ensure else/view gets updated also
                RaisePropertyChanged(nameof(IsChanged));
                RaisePropertyChanged(nameof(PatientPhysicianEditValue));
            }
        }

        /// <summary>
        /// A plain string rather than a holder. Bindings edit this one value, and the name and id
        /// holders behind it carry the change tracking, which is why IsChanged checks those two.
        /// </summary>
        public string PatientPhysicianEditValue
        {
            // Prefers the pediatrician whose Guid equals the stored id. With no id stored nothing
            // matches, because a Guid never equals a null Guid?, and the free-text name is shown
            // instead.
            get => (Pediatricians?.FirstOrDefault(p => p.Value == PatientPhysicianId?.Value)?.Name)
                   ?? PatientPhysician?.Value;
            set
            {
                // Compares the trimmed input with each name ordinally, so case matters. " dr a "
                // matches an entry named "dr a" but not one named "Dr A".
                var physician = Pediatricians?.FirstOrDefault(p => string.Equals(value?.Trim(), p.Name, System.StringComparison.Ordinal));
                // A listed name stores its Guid and clears the free text, so after this the getter
                // finds the entry by id.
                if (physician != null)
                {
                    // Set patient physician id and cleanup name
                    PatientPhysicianId.Value = physician.Value;
                    PatientPhysician.Value = null;
                }
                else
                {
                    // Input that is only whitespace becomes null, so an emptied box stores no
                    // name. Other text is stored exactly as typed, surrounding spaces included,
                    // because only the comparison used the trimmed form.
                    if (value?.Trim() == string.Empty)
                    {
                        value = null;
                    }

                    // Writing the name and then nulling the id makes the getter fall back to this
                    // text on its next read.
                    PatientPhysician.Value = value;
                    PatientPhysicianId.Value = null;
                }
                // Raised because the setter changes two holders at once.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Name and Guid pairs for audiologists, used exactly as Pediatricians is used for
        /// physicians.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Guid>> Audiologists
        {
            get => GetProperty(() => Audiologists);
            set => SetProperty(() => Audiologists, value);
        }

        /// <summary>
        /// Free-text audiologist name, used when the typed text matches no listed audiologist.
        /// </summary>
        public StateDataType<string> PatientAudiologist
        {
            get => GetProperty(() => PatientAudiologist);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientAudiologist != null)
                {
                    PatientAudiologist.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientAudiologist, value);

                // Subscribe to new property model changed events
                if (PatientAudiologist != null)
                {
                    PatientAudiologist.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The listed audiologist's Guid. OnPropertyChanged refreshes PatientAudiologistEditValue
        /// whenever its Value changes.
        /// </summary>
        public StateDataType<Guid?> PatientAudiologistId
        {
            get => GetProperty(() => PatientAudiologistId);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientAudiologistId != null)
                {
                    PatientAudiologistId.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientAudiologistId, value);

                // Subscribe to new property model changed events
                if (PatientAudiologistId != null)
                {
                    PatientAudiologistId.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Same scheme as the physician edit value: prefer the listed name for the stored id, else
        /// show the free text.
        /// </summary>
        public string PatientAudiologistEditValue
        {
            get => (Audiologists?.FirstOrDefault(a => a.Value == PatientAudiologistId?.Value)?.Name)
                   ?? PatientAudiologist?.Value;
            set
            {
                // Ordinal match of the trimmed input, so "Smith" and "smith" are different names.
                var audiologist = Audiologists?.FirstOrDefault(a => string.Equals(value?.Trim(), a.Name, System.StringComparison.Ordinal));
                if (audiologist != null)
                {
                    // Set patient audiologist id and cleanup name
                    PatientAudiologistId.Value = audiologist.Value;
                    // Nulling the free-text name leaves the id as the only stored choice.
                    PatientAudiologist.Value = null;
                }
                else
                {
                    // Save value when not null and not whitespaces.
                    // Set to null, if value is whitespaces.
                    if (value?.Trim() == string.Empty)
                    {
                        value = null;
                    }

                    // Text that matches no audiologist is kept untrimmed and replaces any id set
                    // earlier.
                    PatientAudiologist.Value = value;
                    PatientAudiologistId.Value = null;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Not a holder. Each element tracks its own state, which IsChanged reads through
        /// IsAnyRiskIndicatorStateChanged and which Commit and Revert reach one element at a time.
        /// IsChanged and SetUnknownRiskIndicatorsToNo need it to be non-null.
        /// </summary>
        public IEnumerable<PatientDemographicsRiskIndicator> RiskIndicatorList
        {
            get => GetProperty(() => RiskIndicatorList);
            set => SetProperty(() => RiskIndicatorList, value);
        }

        /// <summary>
        /// Starts as false rather than null, so it counts as filled for a required check from the
        /// start.
        /// </summary>
        public StateDataType<bool?> PatientPublicHealthServicesRejected
        {
            get => GetProperty(() => PatientPublicHealthServicesRejected);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientPublicHealthServicesRejected != null)
                {
                    PatientPublicHealthServicesRejected.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientPublicHealthServicesRejected, value);

                // Subscribe to new property model changed events
                if (PatientPublicHealthServicesRejected != null)
                {
                    PatientPublicHealthServicesRejected.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Free text that starts as "". It is one of the patient holders IsChanged checks.
        /// </summary>
        public StateDataType<string> PatientImportantRemark
        {
            get => GetProperty(() => PatientImportantRemark);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (PatientImportantRemark != null)
                {
                    PatientImportantRemark.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientImportantRemark, value);

                // Subscribe to new property model changed events
                if (PatientImportantRemark != null)
                {
                    PatientImportantRemark.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The list inside is never changed in place: AddComment and DeleteComment each assign a
        /// new sequence to Value. Every edit of the list therefore passes through the holder's
        /// Value.
        /// </summary>
        public StateDataType<IEnumerable<PatientDemographicsComment>> CommentList
        {
            get => GetProperty(() => CommentList);
            set
            {
                // Unsubscribe old property model changed event subscriptions
                if (CommentList != null)
                {
                    CommentList.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => CommentList, value);

                // Subscribe to new property model changed events
                if (CommentList != null)
                {
                    CommentList.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// The choices offered for a new comment. It must be non-null whenever NewCommentEditValue
        /// is read, because that getter calls FirstOrDefault on it directly.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Guid>> PredefinedComments
        {
            get => GetProperty(() => PredefinedComments);
            set => SetProperty(() => PredefinedComments, value);
        }

        /// <summary>
        /// Private draft of the comment being composed. At most one of the two draft values is set
        /// at a time, since the edit value's setter clears the other. Being private, both are
        /// outside Commit's reflection.
        /// </summary>
        string NewCommentText { get; set; }
        Guid? NewCommentPredefinedCommentId { get; set; }

        public object NewCommentEditValue
        {
            // With no predefined id, no entry matches, because a Guid never equals a null Guid?,
            // so the typed text is returned. The cast to object lets either kind of value come out
            // of the ?? expression.
            get => (object)PredefinedComments.FirstOrDefault(p => p.Value == NewCommentPredefinedCommentId) ?? NewCommentText;
            set
            {
                // A chosen list entry stores only its Guid. The entry's name is looked up again
                // when a comment is added.
                if (value is BindableNameValueObject<string, Guid> predefinedComment)
                {
                    NewCommentText = null;
                    NewCommentPredefinedCommentId = predefinedComment.Value;
                }
                else
                {
                    // Any value that is not a list entry, null included, ends up as text or as
                    // null through the as cast.
                    NewCommentText = value as string;
                    NewCommentPredefinedCommentId = null;
                }

                // Raised by hand because the draft values are plain auto-properties with no
                // notification of their own.
                RaisePropertyChanged(nameof(NewCommentEditValue));
            }
        }

        /// <summary>
        /// Created in the constructor. Afterwards its content changes only through
        /// SetFieldNumberValid during validation, and OnPropertyChanged raises its name after every
        /// holder edit so views re-read it.
        /// </summary>
        public MandatoryFieldsInfo MandatoryFields { get; set; }

        /// <summary>
        /// Computed on each read by testing the holders one after another and returning at the
        /// first changed one. Risk indicators come last. A null holder counts as unchanged because
        /// of the ?. and == true pattern.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                // The record number is judged from the partially masked holder only. The unmasked
                // and masked holders are not checked.
                if (PartiallyMaskedPatientRecordNumber?.IsChanged == true) return true;
                if (PatientHospitalId?.IsChanged == true) return true;
                if (PatientBirthFacilityId?.IsChanged == true) return true;
                if (PatientBirthOrder?.IsChanged == true) return true;
                if (PatientDischargeTimeStamp?.IsChanged == true) return true;
                if (PatientDeceasedTimeStamp?.IsChanged == true) return true;
                if (PatientNicuStatus?.IsChanged == true) return true;
                if (PatientProtocol?.IsChanged == true) return true;
                if (PatientConsentState?.IsChanged == true) return true;
                if (PatientScreeningConsent?.IsChanged == true) return true;
                if (PatientTrackingConsent?.IsChanged == true) return true;
                if (PatientGestationalAge?.IsChanged == true) return true;
                if (PatientRaceTypeId?.IsChanged == true) return true;
                if (PatientNurseryTypeId?.IsChanged == true) return true;
                if (PatientPublicHealthServicesRejected?.IsChanged == true) return true;
                if (PatientImportantRemark?.IsChanged == true) return true;

                if (PatientContactFirstName1?.IsChanged == true) return true;
                if (PatientContactAlsoKnownAs?.IsChanged == true) return true;
                if (PatientContactLastName?.IsChanged == true) return true;
                if (PatientContactTitle?.IsChanged == true) return true;
                if (PatientContactInitial?.IsChanged == true) return true;
                if (PatientContactDateOfBirth?.IsChanged == true) return true;
                if (PatientContactTimeOfBirth?.IsChanged == true) return true;
                if (PatientContactBirthLocation?.IsChanged == true) return true;
                if (PatientContactNationalityCode?.IsChanged == true) return true;
                if (PatientContactNationality?.IsChanged == true) return true;
                if (PatientContactGender?.IsChanged == true) return true;
                if (PatientContactWeight?.IsChanged == true) return true;
                if (PatientContactHeight?.IsChanged == true) return true;

                if (MotherContactTitle?.IsChanged == true) return true;
                if (MotherContactSocialSecurityNumber?.IsChanged == true) return true;
                if (MotherContactMotherId?.IsChanged == true) return true;
                if (MotherContactFirstName1?.IsChanged == true) return true;
                if (MotherContactLastName?.IsChanged == true) return true;
                if (MotherContactMaidenName?.IsChanged == true) return true;
                if (MotherContactDateOfBirth?.IsChanged == true) return true;
                if (MotherContactLanguageCode?.IsChanged == true) return true;
                if (MotherContactRaceTypeId?.IsChanged == true) return true;
                if (MotherContactEthnicity?.IsChanged == true) return true;
                if (MotherContactEducationLevel?.IsChanged == true) return true;
                if (MotherContactEmail1?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressAddress1?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressAddress2?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressZip?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressCity?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressPhone?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressCellPhone?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressState?.IsChanged == true) return true;
                if (MotherContactPrimaryAddressCountry?.IsChanged == true) return true;

                if (CaregiverContactTitle?.IsChanged == true) return true;
                if (CaregiverContactSocialSecurityNumber?.IsChanged == true) return true;
                if (CaregiverContactFirstName1?.IsChanged == true) return true;
                if (CaregiverContactLastName?.IsChanged == true) return true;
                if (CaregiverContactLanguageCode?.IsChanged == true) return true;
                if (CaregiverContactEmail1?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressAddress1?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressAddress2?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressPhone?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressZip?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressCity?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressCellPhone?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressState?.IsChanged == true) return true;
                if (CaregiverContactPrimaryAddressCountry?.IsChanged == true) return true;

                if (PatientAudiologyReferral?.IsChanged == true) return true;
                if (PatientReferralDate?.IsChanged == true) return true;
                if (PatientReferralTo?.IsChanged == true) return true;
                if (PatientReferralFrom?.IsChanged == true) return true;
                if (PatientReferralPhone?.IsChanged == true) return true;
                if (PatientMedication?.IsChanged == true) return true;
                // Both the physician name and the physician id are tested, so switching from free
                // text to a listed pediatrician shows as a change even when only one of them
                // differs from its original.
                if (PatientPhysician?.IsChanged == true) return true;
                if (PatientPhysicianId?.IsChanged == true) return true;
                if (PatientAudiologist?.IsChanged == true) return true;
                if (PatientAudiologistId?.IsChanged == true) return true;
                // The comment holder changes whenever AddComment or DeleteComment assigns a new
                // sequence.
                if (CommentList?.IsChanged == true) return true;

                // Reached only when no holder reported a change. It throws if RiskIndicatorList is
                // null.
                return IsAnyRiskIndicatorStateChanged();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The two services must not be null. The configuration set may be null, and the lookup
        /// lists are stored exactly as given.
        /// </summary>
        public PatientDemographicsViewItemModel(
            IMedicalRecordNumberInformationService medicalRecordNumberInformationService,
            IProvideDateTimeInformation dateTimeInformationService,
            TrackingPatientFieldConfigurationSet configurationSet,
            IEnumerable<PatientDemographicsRiskIndicator> riskIndicators,
            IEnumerable<BindableNameValueObject<string, System.Guid>> predefinedComments,
            IEnumerable<BindableNameValueObject<string, System.Guid>> pediatricians,
            IEnumerable<BindableNameValueObject<string, System.Guid>> audiologists)
        {
            // Checked first, because the record-number setters called a few lines below already
            // use the formatter.
            _medicalRecordNumberInformationService = medicalRecordNumberInformationService ?? throw new ArgumentNullException(nameof(medicalRecordNumberInformationService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            // A null configuration set or a null field list gives an empty list, so no field is
            // mapped or required. The PatientExternalId entry is removed before anything else sees
            // it, so it is never mapped, validated or made mandatory.
            var fieldConfigurations = configurationSet?.FieldConfigurations?.Where(
                                          fc => fc.FieldNumber != PatientFieldNumber.PatientExternalId)?.ToList() // We want to use our local mdn logic
                                      ?? new List<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>>();

            // The order matters: unmasked, then masked, then partially masked. Each later setter
            // finds the earlier forms already present, while the first call syncs nothing because
            // the others are still null.
            UnMaskedPatientRecordNumber = new StateDataType<string>(string.Empty);
            MaskedPatientRecordNumber = new StateDataType<string>(string.Empty);
            PartiallyMaskedPatientRecordNumber = new StateDataType<string>(string.Empty);
            // From here on every holder is created once. Each holder's setter subscribes
            // OnPropertyChanged to it as it is assigned.
            PatientHospitalId = new StateDataType<string>(string.Empty); 
            PatientBirthFacilityId = new StateDataType<Guid?>((Guid?)null);
            PatientBirthOrder = new StateDataType<string>(string.Empty);
            PatientDischargeTimeStamp = new StateDataType<DateTime?>(null);
            PatientDeceasedTimeStamp = new StateDataType<DateTime?>(null);
            PatientNicuStatus = new StateDataType<NicuStatus?>(null);
            PatientProtocol = new StateDataType<PatientProtocol?>(null);
            PatientConsentState = new StateDataType<ConsentStatus?>(null);
            // These initial values become both value and original. A new record therefore starts
            // unchanged, with screening consent Unknown, tracking consent NoTracking and public health
            // services not rejected.
            PatientScreeningConsent = new StateDataType<ScreeningConsentType?>(ScreeningConsentType.Unknown);
            PatientTrackingConsent = new StateDataType<TrackingConsentType?>(TrackingConsentType.NoTracking);
            PatientGestationalAge = new StateDataType<int?>(null);
            PatientRaceTypeId = new StateDataType<Guid?>(null);
            PatientNurseryTypeId = new StateDataType<Guid?>(null);
            PatientPublicHealthServicesRejected = new StateDataType<bool?>(false);
            PatientImportantRemark = new StateDataType<string>(String.Empty);

            // Patient contact holders: strings start as "", while the two birth dates and the
            // gender start as null.
            PatientContactFirstName1 = new StateDataType<string>(string.Empty);
            PatientContactAlsoKnownAs = new StateDataType<string>(string.Empty);
            PatientContactLastName = new StateDataType<string>(string.Empty);
            PatientContactTitle = new StateDataType<string>(string.Empty);
            PatientContactInitial = new StateDataType<string>(string.Empty);
            PatientContactDateOfBirth = new StateDataType<DateTime?>(null);
            PatientContactTimeOfBirth = new StateDataType<DateTime?>(null);
            PatientContactBirthLocation = new StateDataType<string>(string.Empty);
            PatientContactNationalityCode = new StateDataType<string>(string.Empty);
            PatientContactNationality = new StateDataType<string>(string.Empty);
            PatientContactGender = new StateDataType<Gender?>(null);
            PatientContactWeight = new StateDataType<string>(string.Empty);
            PatientContactHeight = new StateDataType<string>(string.Empty);

            // The mother's holders: strings start as "", and the date of birth, race, ethnicity
            // and education start as null.
            MotherContactTitle = new StateDataType<string>(string.Empty);
            MotherContactSocialSecurityNumber = new StateDataType<string>(string.Empty);
            MotherContactMotherId = new StateDataType<string>(string.Empty);
            MotherContactFirstName1 = new StateDataType<string>(string.Empty);
            MotherContactLastName = new StateDataType<string>(string.Empty);
            MotherContactMaidenName = new StateDataType<string>(string.Empty);
            MotherContactDateOfBirth = new StateDataType<DateTime?>(null);
            MotherContactLanguageCode = new StateDataType<string>(string.Empty);
            MotherContactRaceTypeId = new StateDataType<Guid?>(null);
            MotherContactEthnicity = new StateDataType<Ethnicity?>(null);
            MotherContactEducationLevel = new StateDataType<EducationLevel?>(null);
            MotherContactEmail1 = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressAddress1 = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressAddress2 = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressZip = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressCity = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressPhone = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressCellPhone = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressState = new StateDataType<string>(string.Empty);
            MotherContactPrimaryAddressCountry = new StateDataType<string>(string.Empty);

            // All fourteen caregiver holders are strings that start as "".
            CaregiverContactTitle = new StateDataType<string>(string.Empty);
            CaregiverContactSocialSecurityNumber = new StateDataType<string>(string.Empty);
            CaregiverContactFirstName1 = new StateDataType<string>(string.Empty);
            CaregiverContactLastName = new StateDataType<string>(string.Empty);
            CaregiverContactLanguageCode = new StateDataType<string>(string.Empty);
            CaregiverContactEmail1 = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressAddress1 = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressAddress2 = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressPhone = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressZip = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressCity = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressCellPhone = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressState = new StateDataType<string>(string.Empty);
            CaregiverContactPrimaryAddressCountry = new StateDataType<string>(string.Empty);

            // The referral flag and date start as null, and the referral texts and medication as
            // "".
            PatientAudiologyReferral = new StateDataType<bool?>(null);
            PatientReferralDate = new StateDataType<DateTime?>(null);
            PatientReferralTo = new StateDataType<string>(string.Empty);
            PatientReferralFrom = new StateDataType<string>(string.Empty);
            PatientReferralPhone = new StateDataType<string>(string.Empty);
            PatientMedication = new StateDataType<string>(string.Empty);

            // The physician and audiologist name holders start as null rather than "", so their
            // edit values begin with no text at all.
            PatientPhysician = new StateDataType<string>((string)null);
            PatientPhysicianId = new StateDataType<Guid?>(null);
            // This runs the edit value's setter while Pediatricians is still null, so no
            // pediatrician can match and the else branch writes into the name and id holders just
            // created. Those two must therefore exist before this line.
            PatientPhysicianEditValue = new StateDataType<string>(null);

            PatientAudiologist = new StateDataType<string>((string)null);
            PatientAudiologistId = new StateDataType<Guid?>(null);

            // Starts with an empty list, so the Append in AddComment and the Where in
            // DeleteComment always have a sequence to work on.
            CommentList = new StateDataType<IEnumerable<PatientDemographicsComment>>(new List<PatientDemographicsComment>());

            // Stored as given, possibly null. The lookup lists are assigned after the holders, so
            // the edit-value call above could not see them.
            RiskIndicatorList = riskIndicators;
            PredefinedComments = predefinedComments;
            Pediatricians = pediatricians;
            Audiologists = audiologists;

            IsNew = true;

            // Must exist before InitializeFieldInfoDictionary fills it, and both must run before
            // MandatoryFields is built from the filled list.
            _patientFieldNumberInfos = new List<((PatientFieldNumber FieldNumber, string DisplayName) FieldInformation, PropertyInfo FieldPropertyInformation)>();
            InitializeFieldInfoDictionary(fieldConfigurations);

            // MandatoryFields is built from the fields the item has an input for: a required field
            // with no input can't be filled and doesn't hold its group back. The validation indexer
            // reads it and records field validity in it.
            MandatoryFields = new MandatoryFieldsInfo(fieldConfigurations.Where(fieldConfiguration =>
                _patientFieldNumberInfos.Any(item => item.FieldInformation.FieldNumber == fieldConfiguration.FieldNumber)));
        }

        #endregion

        #region Commit and revert

        /// <summary>
        /// Turns the current values into the new originals for all StateDataType properties and for
        /// every risk indicator, then marks the item as no longer new.
        /// </summary>
        public void Commit()
        {
            // GetProperties returns the public instance properties in no guaranteed order, so no
            // commit may depend on another having run first.
            var properties = GetType().GetProperties();

            foreach (var p in properties)
            {
                // The risk indicator list is committed element by element. Because this is not an
                // else branch, the list property then also goes through the check below, but its
                // value is not a StateDataType, so nothing more happens.
                if (p.Name == nameof(this.RiskIndicatorList))
                {
                    foreach (var rivm in RiskIndicatorList ?? Array.Empty<PatientDemographicsRiskIndicator>())
                    {
                        rivm?.Commit();
                    }
                }

                // Item is the runtime name of the this[string] indexer. Reading it through
                // GetValue with no index would throw, so it is skipped.
                if (p.Name != "Item")
                {
                    // Reading every public property runs its getter, including Error, IsChanged
                    // and NewCommentEditValue, so those getters must work at commit time; for
                    // example, PredefinedComments must be set.
                    var propertyValue = p.GetValue(this, null);
                    if (propertyValue != null)
                    {
                        Type valueType = propertyValue.GetType();
                        // Matches any StateDataType<T>, whatever T is, by comparing its generic
                        // definition.
                        if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(StateDataType<>))
                        {
                            // nameof(Commit) is the text "Commit", so the holder's own Commit
                            // method is found by name and called with no arguments. If a type had
                            // no such method, the call would be skipped.
                            var method = valueType.GetMethod(nameof(Commit));
                            method?.Invoke(propertyValue, null);
                        }
                    }
                }
            }

            // Set last, after all the holders are committed.
            IsNew = false;
        }

        /// <summary>
        /// Undoes edits by calling Revert on each holder and each risk indicator, the same way
        /// Commit commits them. IsNew stays as it is.
        /// </summary>
        public void Revert()
        {
            var properties = GetType().GetProperties();

            foreach (var p in properties)
            {
                // The else-if here keeps the list property out of the holder check, which gives
                // the same result as Commit's separate test.
                if (p.Name == nameof(this.RiskIndicatorList))
                {
                    foreach (var rivm in RiskIndicatorList ?? Array.Empty<PatientDemographicsRiskIndicator>())
                    {
                        rivm?.Revert();
                    }
                }
                else if (p.Name != "Item")
                {
                    var propertyValue = p.GetValue(this, null);
                    if (propertyValue != null)
                    {
                        Type valueType = propertyValue.GetType();
                        if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(StateDataType<>))
                        {
                            var method = valueType.GetMethod(nameof(Revert));
                            method?.Invoke(propertyValue, null);
                        }
                    }
                }
            }
        }

        #endregion

        #region Services

        /// <summary>
        /// The shared handler for every holder. It identifies the sender by reference against the
        /// current property values, re-raises that property's name so bindings to it refresh, and
        /// finishes by raising MandatoryFields and IsChanged.
        /// </summary>
        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isValidating)
            {
                return;
            }

            // Edits typed into one record-number form are mirrored into the others only when the
            // changed property is Value. Any other property name from these holders just
            // re-raises.
            if (sender == UnMaskedPatientRecordNumber)
            {
                if (e.PropertyName == "Value" && MaskedPatientRecordNumber != null)
                {
                    var maskedMedicalRecordNumber =
                        _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(UnMaskedPatientRecordNumber.Value);
                    if (MaskedPatientRecordNumber.Value != maskedMedicalRecordNumber)
                    {
                        // Writing the masked Value raises the masked holder's event, which comes
                        // back into this handler and normalizes into the unmasked form. The !=
                        // test there stops the round trip once Normalize undoes Format.
                        MaskedPatientRecordNumber.Value = maskedMedicalRecordNumber;
                    }
                }

                // The partially masked form is re-raised but its Value is not rewritten here, so
                // an edit of the unmasked form reaches it only as a notification.
                RaisePropertyChanged(nameof(UnMaskedPatientRecordNumber));
                RaisePropertyChanged(nameof(PartiallyMaskedPatientRecordNumber));
            }
            else if (sender == MaskedPatientRecordNumber)
            {
                if (e.PropertyName == "Value" && UnMaskedPatientRecordNumber != null)
                {
                    var unmaskedMedicalRecordNumber =
                        _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(MaskedPatientRecordNumber.Value);
                    if (UnMaskedPatientRecordNumber.Value != unmaskedMedicalRecordNumber)
                    {
                        // This nested write re-enters the handler as the unmasked sender, which
                        // formats back into the masked form only if the text differs.
                        UnMaskedPatientRecordNumber.Value = unmaskedMedicalRecordNumber;
                    }
                }

                RaisePropertyChanged(nameof(MaskedPatientRecordNumber));
                RaisePropertyChanged(nameof(PartiallyMaskedPatientRecordNumber));
            }
            else if (sender == PartiallyMaskedPatientRecordNumber)
            {
                // An edit of the partially masked form is pushed both ways. The masked write comes
                // first and, through the nested call for the masked holder, already normalizes
                // into the unmasked form. The second block then compares with Normalize of this
                // holder's own value and writes only on a difference.
                if (e.PropertyName == "Value" && MaskedPatientRecordNumber != null)
                {
                    var maskedMedicalRecordNumber =
                        _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Format(PartiallyMaskedPatientRecordNumber.Value);
                    if (MaskedPatientRecordNumber.Value != maskedMedicalRecordNumber)
                    {
                        MaskedPatientRecordNumber.Value = maskedMedicalRecordNumber;
                    }
                }

                if (e.PropertyName == "Value" && UnMaskedPatientRecordNumber != null)
                {
                    var unmaskedMedicalRecordNumber =
                        _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(PartiallyMaskedPatientRecordNumber.Value);
                    if (UnMaskedPatientRecordNumber.Value != unmaskedMedicalRecordNumber)
                    {
                        UnMaskedPatientRecordNumber.Value = unmaskedMedicalRecordNumber;
                    }
                }

                RaisePropertyChanged(nameof(PartiallyMaskedPatientRecordNumber));
                RaisePropertyChanged(nameof(UnMaskedPatientRecordNumber));
            }
            else if (sender == PatientHospitalId)
            {
                // The remaining holders only need their own name re-raised. The order of the tests
                // has no effect, since the constructor gives each property its own instance.
                RaisePropertyChanged(nameof(PatientHospitalId));
            }
            else if(sender == PatientBirthFacilityId)
            {
                RaisePropertyChanged(nameof(PatientBirthFacilityId));
            }
            else if (sender == PatientBirthOrder)
            {
                RaisePropertyChanged(nameof(PatientBirthOrder));
            }
            else if (sender == PatientDischargeTimeStamp)
            {
                RaisePropertyChanged(nameof(PatientDischargeTimeStamp));
            }
            else if (sender == PatientDeceasedTimeStamp)
            {
                RaisePropertyChanged(nameof(PatientDeceasedTimeStamp));
            }
            else if (sender == PatientNicuStatus)
            {
                RaisePropertyChanged(nameof(PatientNicuStatus));
            }
            else if (sender == PatientProtocol)
            {
                RaisePropertyChanged(nameof(PatientProtocol));
            }
            else if (sender == PatientConsentState)
            {
                RaisePropertyChanged(nameof(PatientConsentState));
            }
            else if (sender == PatientScreeningConsent)
            {
                RaisePropertyChanged(nameof(PatientScreeningConsent));
            }
            else if (sender == PatientTrackingConsent)
            {
                RaisePropertyChanged(nameof(PatientTrackingConsent));
            }
            else if (sender == PatientGestationalAge)
            {
                RaisePropertyChanged(nameof(PatientGestationalAge));
            }
            else if (sender == PatientRaceTypeId)
            {
                RaisePropertyChanged(nameof(PatientRaceTypeId));
            }
            else if (sender == PatientNurseryTypeId)
            {
                RaisePropertyChanged(nameof(PatientNurseryTypeId));
            }
            else if (sender == PatientPublicHealthServicesRejected)
            {
                RaisePropertyChanged(nameof(PatientPublicHealthServicesRejected));
            }
            else if (sender == PatientImportantRemark)
            {
                RaisePropertyChanged(nameof(PatientImportantRemark));
            }
            else if (sender == PatientContactFirstName1)
            {
                RaisePropertyChanged(nameof(PatientContactFirstName1));
            }
            else if (sender == PatientContactAlsoKnownAs)
            {
                RaisePropertyChanged(nameof(PatientContactAlsoKnownAs));
            }
            else if (sender == PatientContactLastName)
            {
                RaisePropertyChanged(nameof(PatientContactLastName));
            }
            else if (sender == PatientContactInitial)
            {
                RaisePropertyChanged(nameof(PatientContactInitial));
            }
            else if (sender == PatientContactTitle)
            {
                RaisePropertyChanged(nameof(PatientContactTitle));
            }
            else if (sender == PatientContactDateOfBirth)
            {
                RaisePropertyChanged(nameof(PatientContactDateOfBirth));
            }
            else if (sender == PatientContactTimeOfBirth)
            {
                RaisePropertyChanged(nameof(PatientContactTimeOfBirth));
            }
            else if (sender == PatientContactBirthLocation)
            {
                RaisePropertyChanged(nameof(PatientContactBirthLocation));
            }
            else if (sender == PatientContactNationalityCode)
            {
                RaisePropertyChanged(nameof(PatientContactNationalityCode));
            }
            else if (sender == PatientContactNationality)
            {
                RaisePropertyChanged(nameof(PatientContactNationality));
            }
            else if (sender == PatientContactGender)
            {
                RaisePropertyChanged(nameof(PatientContactGender));
            }
            else if (sender == PatientContactWeight)
            {
                RaisePropertyChanged(nameof(PatientContactWeight));
            }
            else if (sender == PatientContactHeight)
            {
                RaisePropertyChanged(nameof(PatientContactHeight));
            }
            else if (sender == MotherContactTitle)
            {
                RaisePropertyChanged(nameof(MotherContactTitle));
            }
            else if (sender == MotherContactSocialSecurityNumber)
            {
                RaisePropertyChanged(nameof(MotherContactSocialSecurityNumber));
            }
            else if (sender == MotherContactMotherId)
            {
                RaisePropertyChanged(nameof(MotherContactMotherId));
            }
            else if (sender == MotherContactFirstName1)
            {
                RaisePropertyChanged(nameof(MotherContactFirstName1));
            }
            else if (sender == MotherContactLastName)
            {
                RaisePropertyChanged(nameof(MotherContactLastName));
            }
            else if (sender == MotherContactMaidenName)
            {
                RaisePropertyChanged(nameof(MotherContactMaidenName));
            }
            else if (sender == MotherContactDateOfBirth)
            {
                RaisePropertyChanged(nameof(MotherContactDateOfBirth));
            }
            else if (sender == MotherContactLanguageCode)
            {
                RaisePropertyChanged(nameof(MotherContactLanguageCode));
            }
            else if (sender == MotherContactRaceTypeId)
            {
                RaisePropertyChanged(nameof(MotherContactRaceTypeId));
            }
            else if (sender == MotherContactEthnicity)
            {
                RaisePropertyChanged(nameof(MotherContactEthnicity));
            }
            else if (sender == MotherContactEducationLevel)
            {
                RaisePropertyChanged(nameof(MotherContactEducationLevel));
            }
            else if (sender == MotherContactEmail1)
            {
                RaisePropertyChanged(nameof(MotherContactEmail1));
            }
            else if (sender == MotherContactPrimaryAddressAddress1)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressAddress1));
            }
            else if (sender == MotherContactPrimaryAddressAddress2)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressAddress2));
            }
            else if (sender == MotherContactPrimaryAddressZip)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressZip));
            }
            else if (sender == MotherContactPrimaryAddressCity)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressCity));
            }
            else if (sender == MotherContactPrimaryAddressPhone)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressPhone));
            }
            else if (sender == MotherContactPrimaryAddressCellPhone)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressCellPhone));
            }
            else if (sender == MotherContactPrimaryAddressState)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressState));
            }
            else if (sender == MotherContactPrimaryAddressCountry)
            {
                RaisePropertyChanged(nameof(MotherContactPrimaryAddressCountry));
            }
            else if (sender == CaregiverContactTitle)
            {
                RaisePropertyChanged(nameof(CaregiverContactTitle));
            }
            else if (sender == CaregiverContactSocialSecurityNumber)
            {
                RaisePropertyChanged(nameof(CaregiverContactSocialSecurityNumber));
            }
            else if (sender == CaregiverContactFirstName1)
            {
                RaisePropertyChanged(nameof(CaregiverContactFirstName1));
            }
            else if (sender == CaregiverContactLastName)
            {
                RaisePropertyChanged(nameof(CaregiverContactLastName));
            }
            else if (sender == CaregiverContactLanguageCode)
            {
                RaisePropertyChanged(nameof(CaregiverContactLanguageCode));
            }
            else if (sender == CaregiverContactEmail1)
            {
                RaisePropertyChanged(nameof(CaregiverContactEmail1));
            }
            else if (sender == CaregiverContactPrimaryAddressAddress1)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressAddress1));
            }
            else if (sender == CaregiverContactPrimaryAddressAddress2)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressAddress2));
            }
            else if (sender == CaregiverContactPrimaryAddressPhone)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressPhone));
            }
            else if (sender == CaregiverContactPrimaryAddressZip)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressZip));
            }
            else if (sender == CaregiverContactPrimaryAddressCity)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressCity));
            }
            else if (sender == CaregiverContactPrimaryAddressCellPhone)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressCellPhone));
            }
            else if (sender == CaregiverContactPrimaryAddressState)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressState));
            }
            else if (sender == CaregiverContactPrimaryAddressCountry)
            {
                RaisePropertyChanged(nameof(CaregiverContactPrimaryAddressCountry));
            }
            else if (sender == PatientAudiologyReferral)
            {
                RaisePropertyChanged(nameof(PatientAudiologyReferral));
            }
            else if (sender == PatientReferralDate)
            {
                RaisePropertyChanged(nameof(PatientReferralDate));
            }
            else if (sender == PatientReferralTo)
            {
                RaisePropertyChanged(nameof(PatientReferralTo));
            }
            else if (sender == PatientReferralFrom)
            {
                RaisePropertyChanged(nameof(PatientReferralFrom));
            }
            else if (sender == PatientReferralPhone)
            {
                RaisePropertyChanged(nameof(PatientReferralPhone));
            }
            else if (sender == PatientMedication)
            {
                RaisePropertyChanged(nameof(PatientMedication));
            }
            else if (sender == PatientPhysician)
            {
                // The name and id holders of both the physician and the audiologist also refresh
                // their edit value, because the edit value's getter reads them.
                RaisePropertyChanged(nameof(PatientPhysician));
                RaisePropertyChanged(nameof(PatientPhysicianEditValue));
            }
            else if (sender == PatientPhysicianId)
            {
                RaisePropertyChanged(nameof(PatientPhysicianId));
                RaisePropertyChanged(nameof(PatientPhysicianEditValue));
            }
            else if (sender == PatientAudiologist)
            {
                RaisePropertyChanged(nameof(PatientAudiologist));
                RaisePropertyChanged(nameof(PatientAudiologistEditValue));
            }
            else if (sender == PatientAudiologistId)
            {
                RaisePropertyChanged(nameof(PatientAudiologistId));
                RaisePropertyChanged(nameof(PatientAudiologistEditValue));
            }
            else if (sender == CommentList)
            {
                // The whole comment list is re-raised, since its Value changes by replacement.
                RaisePropertyChanged(nameof(CommentList));
            }

            // Raised after every event that gets past the _isValidating guard, including ones no
            // branch matched. Views re-read required state and the dirty flag after each edit.
            RaisePropertyChanged(nameof(MandatoryFields));
            RaisePropertyChanged(nameof(IsChanged));
        }

        /// <summary>
        /// Cycles one indicator from Yes to No, from No to Unknown, and from anything else, Unknown
        /// included, to Yes. A null argument does nothing.
        /// </summary>
        public void ToggleRiskAssign(PatientDemographicsRiskIndicator riskIndicator)
        {
            if (riskIndicator != null)
            {
                if (riskIndicator.State.Value == RiskIndicatorValueType.Yes)
                {
                    riskIndicator.State.Value = RiskIndicatorValueType.No;
                }
                else if (riskIndicator.State.Value == RiskIndicatorValueType.No)
                {
                    riskIndicator.State.Value = RiskIndicatorValueType.Unknown;
                }
                else
                {
                    riskIndicator.State.Value = RiskIndicatorValueType.Yes;
                }
                // Raised here because the change is made on the indicator's own state, which this
                // class has no subscription to.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Sets every Unknown indicator to No and leaves Yes and No as they are. RiskIndicatorList
        /// must not be null.
        /// </summary>
        public void SetUnknownRiskIndicatorsToNo()
        {
            foreach (var riskIndicator in RiskIndicatorList)
            {
                if (riskIndicator.State == RiskIndicatorValueType.Unknown)
                {
                    riskIndicator.State = RiskIndicatorValueType.No;
                }
            }
            // Raises the list property so views re-read each indicator's state. The list object
            // itself is unchanged.
            RaisePropertyChanged(nameof(RiskIndicatorList));
        }

        /// <summary>
        /// A chosen predefined comment can always be added. Free text needs at least one
        /// non-whitespace character, so "  " gives false.
        /// </summary>
        public bool CanAddComment()
        {
            return NewCommentEditValue is BindableNameValueObject<string, System.Guid>
                ? true
                : !string.IsNullOrEmpty((NewCommentEditValue as string)?.Trim());
        }

        /// <summary>
        /// Uses the predefined comment's name when one is chosen and the typed text otherwise. It
        /// appends a new comment with a new Guid, the given examiner and the local system time,
        /// then clears the draft.
        /// </summary>
        public void AddComment(string examiner)
        {
            // The name is read back through NewCommentEditValue, which looks the id up in
            // PredefinedComments. An id no longer in that list would give a null text.
            string text = NewCommentPredefinedCommentId != null
                ? (NewCommentEditValue as BindableNameValueObject<string, System.Guid>)?.Name
                : NewCommentText;

            var newComment = new PatientDemographicsComment(
                System.Guid.NewGuid(), NewCommentPredefinedCommentId, text, examiner, System.DateTime.Now, null);
            // Append yields a new sequence, so assigning it to Value replaces the list and leaves
            // the earlier sequence as it was.
            CommentList.Value = CommentList.Value.Append(newComment);

            NewCommentText = null;
            NewCommentPredefinedCommentId = null;
            // Setting the edit value to null clears both draft fields again and raises
            // NewCommentEditValue, so the input box is emptied.
            NewCommentEditValue = null;

            RaisePropertyChanged(nameof(CommentList));
            RaisePropertyChanged(nameof(IsChanged));
        }

        /// <summary>
        /// Removes every comment whose Id equals data's Id. Where is lazy, so Value now holds a
        /// query over the previous sequence that runs on each enumeration, and repeated adds and
        /// deletes stack further queries on top.
        /// </summary>
        public void DeleteComment(PatientDemographicsComment data)
        {
            CommentList.Value = CommentList.Value.Where(pdc => pdc.Id != data.Id);
            RaisePropertyChanged(nameof(CommentList));
            RaisePropertyChanged(nameof(IsChanged));
        }

        /// <summary>
        /// Joins the ValidationError texts of all mapped properties, one per line, skipping null
        /// and empty ones. It returns "" when none is set.
        /// </summary>
        public string Error
        {
            get
            {
                // The physician and audiologist edit values are plain strings with no
                // ValidationError property, so the reflection lookup gives null for them and they
                // never add a line.
                return string.Join(Environment.NewLine, _patientFieldNumberInfos.Select(item => item.FieldPropertyInformation?.GetValue(this)).Select(prop => prop?.GetType().GetProperty("ValidationError")?.GetValue(prop) as string).Where(item => !string.IsNullOrEmpty(item)));
            }
        }

        /// <summary>
        /// The IDataErrorInfo entry point for one bound property. Unmapped names get "" at once.
        /// For mapped names it writes messages into the holders' ValidationError and returns null,
        /// so the message a view shows has to come from the holder, not from this return value.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Set before any holder is touched, so OnPropertyChanged ignores whatever the
                // ValidationError writes below cause.
                _isValidating = true;

                // First of all anyway throw no error message for fields, which are not to be displayed
                if (_patientFieldNumberInfos.All(item => item.FieldPropertyInformation?.Name != columnName))
                {
                    // Reset on this early exit too, otherwise every later holder edit would be
                    // ignored.
                    _isValidating = false;
                    return string.Empty;
                }

                // Obtain field information and validation information for property (column name) 
                var (validatingFieldInformation, propertyInfo)
                    = _patientFieldNumberInfos.First(item => item.FieldPropertyInformation?.Name == columnName);

                // Getting or field property instance
                // Set generic field error and validation errors to empty string (null = valid)
                if (MandatoryFields.IsFieldNumberRequired(validatingFieldInformation.FieldNumber))
                {
                    // Validates this field and then every other mandatory field, because
                    // SetFieldNumberValid feeds MandatoryFields.IsAnyGroupValid and one field's
                    // result can decide whether another gets a message. For an optional field
                    // nothing in this block runs.
                    MappPatientFieldNumberToPropertyValidateErrorfieldInformation(validatingFieldInformation, propertyInfo);

                    // However we have to also validate all mandatory fields (which need to be specified). 
                    // The problem is we would get validation errors for all fields when we validate just anyway. 
                    // So we also have to check all validation errors for all mandatory fields here...
                    foreach (var mandatoryFieldInformation in MandatoryFields.MandatoryFieldsInformation.Where(item => item.FieldNumber != validatingFieldInformation.FieldNumber))
                    {
                        // MandatoryFields holds only field numbers with a mapped property, so the
                        // null check below doesn't skip one.
                        var mandatoryFieldpropertyInfo = _patientFieldNumberInfos.FirstOrDefault(item => item.FieldInformation.FieldNumber == mandatoryFieldInformation.FieldNumber).FieldPropertyInformation;
                        if (mandatoryFieldpropertyInfo != null)
                        {
                            MappPatientFieldNumberToPropertyValidateErrorfieldInformation(mandatoryFieldInformation, mandatoryFieldpropertyInfo);
                        }
                    }
                }

                // The date rules run when any of the four date holders is asked about, and they
                // rewrite all four messages together, so correcting one date clears a message
                // shown on another. Because they come after the mandatory pass, a required-field
                // message just written on one of these four is replaced by null or by a date
                // message.
                if (string.CompareOrdinal(columnName, nameof(MotherContactDateOfBirth)) == 0
                    || string.CompareOrdinal(columnName, nameof(PatientContactDateOfBirth)) == 0
                    || string.CompareOrdinal(columnName, nameof(PatientDischargeTimeStamp)) == 0
                    || string.CompareOrdinal(columnName, nameof(PatientDeceasedTimeStamp)) == 0)
                {
                    // Cleared first so the rules below only add messages. When several rules fail
                    // for one holder, the last assignment wins.
                    MotherContactDateOfBirth.ValidationError = null;
                    PatientContactDateOfBirth.ValidationError = null;
                    PatientDischargeTimeStamp.ValidationError = null;
                    PatientDeceasedTimeStamp.ValidationError = null;

                    // A null Value compares as false with >, so an empty date never fails these
                    // rules.
                    if (PatientContactDateOfBirth?.Value > _dateTimeInformationService.Now)
                    {
                        PatientContactDateOfBirth.ValidationError = StringResources.PatientDemographics_DoBInFuture;
                    }
                    if (MotherContactDateOfBirth?.Value > _dateTimeInformationService.Now)
                    {
                        MotherContactDateOfBirth.ValidationError = StringResources.PatientDemographics_DoBInFuture;
                    }
                    if (PatientDischargeTimeStamp?.Value > _dateTimeInformationService.Now)
                    {
                        PatientDischargeTimeStamp.ValidationError = StringResources.Common_InvalidDate;
                    }
                    if (PatientDeceasedTimeStamp?.Value > _dateTimeInformationService.Now)
                    {
                        PatientDeceasedTimeStamp.ValidationError = StringResources.Common_InvalidDate;
                    }
                    // Each pair rule runs only when both dates are present.
                    if (PatientContactDateOfBirth?.Value != null && MotherContactDateOfBirth?.Value != null)
                    {
                        if (MotherContactDateOfBirth.Value > PatientContactDateOfBirth.Value)
                        {
                            MotherContactDateOfBirth.ValidationError = StringResources.PatientDemographics_MotherBornAfterChild;
                        }
                    }
                    if (PatientContactDateOfBirth?.Value != null && PatientDischargeTimeStamp?.Value != null)
                    {
                        // Equal stamps pass. Only a birth strictly after the discharge is flagged.
                        if (PatientContactDateOfBirth.Value > PatientDischargeTimeStamp.Value)
                        {
                            PatientDischargeTimeStamp.ValidationError = StringResources.Common_InvalidDate;
                        }
                    }
                    if (PatientContactDateOfBirth?.Value != null && PatientDeceasedTimeStamp?.Value != null)
                    {
                        if (PatientContactDateOfBirth.Value > PatientDeceasedTimeStamp.Value)
                        {
                            PatientDeceasedTimeStamp.ValidationError = StringResources.Common_InvalidDate;
                        }
                    }
                    if (PatientDischargeTimeStamp?.Value != null && PatientDeceasedTimeStamp?.Value != null)
                    {
                        // Checked last. PatientDeceasedTimeStamp shows Common_InvalidDate whenever
                        // any of its three rules fails, since all three write the same text.
                        if (PatientDischargeTimeStamp.Value > PatientDeceasedTimeStamp.Value)
                        {
                            PatientDeceasedTimeStamp.ValidationError = StringResources.Common_InvalidDate;
                        }
                    }
                }

                // Reset before returning, so later holder edits are handled by OnPropertyChanged
                // again.
                _isValidating = false;

                return null;
            }
        }

        /// <summary>
        /// Enumerable.Any throws on a null source, and the constructor stores the given list as it
        /// is.
        /// </summary>
        private bool IsAnyRiskIndicatorStateChanged()
        {
            return RiskIndicatorList.Any(d => d.IsChanged);
        }

        /// <summary>
        /// Builds _patientFieldNumberInfos from the configuration. The record number, physician,
        /// audiologist and the mother's e-mail and external identifier fields are mapped first to
        /// their properties. Every other field number is
        /// then mapped to the property with the same name as the enum member, and field numbers
        /// with no such property are dropped. Each field number is added at most once, but one
        /// property may serve two field numbers.
        /// </summary>
        private void InitializeFieldInfoDictionary(IEnumerable<FieldConfiguration<PatientFieldNumber, PatientFieldNumberGroup>> fieldConfigurations)
        {
            // Getting all field information
            var fc = fieldConfigurations.ToList();
            // The runtime type, so the name lookups below see the public properties of the actual
            // instance.
            var vmType = GetType();

            // Fields regarding medical record number are special since we consolidate since we use a different logic
            var patientExtId = fc.FirstOrDefault(fc => fc.FieldNumber == PatientFieldNumber.PatientRecordNumber);
            // The record-number field is bound to the partially masked form. Its required check
            // therefore reads that holder, and the validation service is applied to that holder's
            // Value.
            if (patientExtId != null)
            {
                _patientFieldNumberInfos.Add(new ValueTuple<(PatientFieldNumber, string), PropertyInfo>(
                    new ValueTuple<PatientFieldNumber, string>(patientExtId.FieldNumber, patientExtId.DisplayName),
                    vmType.GetProperty(nameof(this.PartiallyMaskedPatientRecordNumber))));
            }

            // Fields regarding physician are special since we consolidate since we use a different logic
            var patientPhysician = fc.FirstOrDefault(fc => fc.FieldNumber == PatientFieldNumber.PatientPhysician);
            // Both physician field numbers point at the same edit value. Whichever of them is
            // required, the check is whether either the id or the free name yields text.
            if (patientPhysician != null)
            {
                _patientFieldNumberInfos.Add(new ValueTuple<(PatientFieldNumber, string), PropertyInfo>(
                    new ValueTuple<PatientFieldNumber, string>(patientPhysician.FieldNumber, patientPhysician.DisplayName),
                    vmType.GetProperty(nameof(this.PatientPhysicianEditValue))));
            }
            var patientPediatrician = fc.FirstOrDefault(fc => fc.FieldNumber == PatientFieldNumber.PatientPhysicianId);
            if (patientPediatrician != null)
            {
                _patientFieldNumberInfos.Add(new ValueTuple<(PatientFieldNumber, string), PropertyInfo>(
                    new ValueTuple<PatientFieldNumber, string>(patientPediatrician.FieldNumber, patientPediatrician.DisplayName),
                    vmType.GetProperty(nameof(this.PatientPhysicianEditValue))));
            }

            // Fields regarding audiologist are special since we consolidate since we use a different logic
            var audiologist = fc.FirstOrDefault(fc => fc.FieldNumber == PatientFieldNumber.PatientAudiologistId);
            // For the audiologist the id field is added before the name field, the reverse of the
            // physician order. In the indexer's lookup by property name, the audiologist id
            // field's entry is therefore the one found.
            if (audiologist != null)
            {
                _patientFieldNumberInfos.Add(new ValueTuple<(PatientFieldNumber, string), PropertyInfo>(
                    new ValueTuple<PatientFieldNumber, string>(audiologist.FieldNumber, audiologist.DisplayName),
                    vmType.GetProperty(nameof(this.PatientAudiologistEditValue))));
            }
            var patientAudiologist = fc.FirstOrDefault(fc => fc.FieldNumber == PatientFieldNumber.PatientAudiologist);
            if (patientAudiologist != null)
            {
                _patientFieldNumberInfos.Add(new ValueTuple<(PatientFieldNumber, string), PropertyInfo>(
                    new ValueTuple<PatientFieldNumber, string>(patientAudiologist.FieldNumber, patientAudiologist.DisplayName),
                    vmType.GetProperty(nameof(this.PatientAudiologistEditValue))));
            }

            // Fields whose input has another name: the mother's e-mail field number is spelled EMail,
            // its input Email; her external identifier is edited as MotherContactMotherId, which the
            // save writes to it.
            foreach (var (fieldNumber, propertyName) in new[]
            {
                (PatientFieldNumber.MotherContactEMail1, nameof(this.MotherContactEmail1)),
                (PatientFieldNumber.MotherContactExternalIdentifier, nameof(this.MotherContactMotherId)),
            })
            {
                // The loop variable fieldNumber selects the configured entry for each of the two
                // pairs. A pair with no configured field adds nothing.
                var renamedField = fc.FirstOrDefault(fc => fc.FieldNumber == fieldNumber);
                if (renamedField != null)
                {
                    _patientFieldNumberInfos.Add(new ValueTuple<(PatientFieldNumber, string), PropertyInfo>(
                        new ValueTuple<PatientFieldNumber, string>(renamedField.FieldNumber, renamedField.DisplayName),
                        vmType.GetProperty(propertyName)));
                }
            }

            // Getting all unrelated but also valid fieldnumbers
            // This is necessary because we need to validate also invalid or empty configuration field information please bear in mind:
            // GetProperty will get a nullpointer... because a fieldnumber is specified which is unkown for the patient type view model
            var unrelatedFieldNumbers = fc.Where(item => _patientFieldNumberInfos.All(item2 => item2.FieldInformation.FieldNumber != item.FieldNumber));
            foreach (var unrelatedFieldNumber in unrelatedFieldNumbers)
            {
                // Lookup by the enum member name. For example, a field number named
                // PatientContactLastName binds to the property of that name. A name with no
                // matching public property returns null and the field is neither validated nor required.
                var propertyInformation = vmType.GetProperty(unrelatedFieldNumber.FieldNumber.ToString());
                if (propertyInformation != null)
                {
                    _patientFieldNumberInfos.Add(new ValueTuple<(PatientFieldNumber, string), PropertyInfo>(new(unrelatedFieldNumber.FieldNumber,
                        unrelatedFieldNumber.DisplayName), propertyInformation));
                }
            }
        }

        /// <summary>
        /// Checks whether one field's holder has a value and records the result in MandatoryFields.
        /// It writes a message into the holder's ValidationError for an invalid record number, and
        /// whenever MandatoryFields then reports no group valid.
        /// </summary>
        private void MappPatientFieldNumberToPropertyValidateErrorfieldInformation((PatientFieldNumber FieldNumber, string DisplayName) fieldInformation, PropertyInfo propertyInfo)
        {
            // Locking in out field meta information
            var (fieldNumber, displayName) = fieldInformation;

            // Get current value and set validation error to empty string (null = valid)
            var modelValue = propertyInfo.GetValue(this);
            // modelValue is null when the property itself returns null, as the physician edit
            // value does with neither id nor name. Then propertyType is null, and the field falls
            // into the non-string branch as invalid.
            var propertyType = modelValue?.GetType();
            // The physician and audiologist edit values are plain strings and are read directly.
            var currentValue = modelValue is string editValue ? editValue : propertyType?.GetProperty("Value")?.GetValue(modelValue);
            // A plain string has no ValidationError property, so for the edit values this is null
            // and every write below is skipped. Their result still reaches MandatoryFields.
            var validationErrorMessageProperty = propertyType?.GetProperty("ValidationError");
            // Cleared before checking, so a message from an earlier pass doesn't survive a field
            // that is now filled.
            validationErrorMessageProperty?.SetValue(modelValue, null);

            // Test for validation either the generic one...
            var isValid = false;
            // String holders are recognised by their first generic argument. For them null and ""
            // both fail, while a string of spaces passes.
            if (modelValue is string || propertyType?.GetGenericArguments().FirstOrDefault() == typeof(string))
            {
                var currentString = currentValue as string;
                isValid = !string.IsNullOrEmpty(currentString);

                // ...or for medical record numbers we need to ensure a valid entry since we have different configuration
                if (fieldNumber == PatientFieldNumber.PatientRecordNumber
                    && !string.IsNullOrEmpty(currentString) && isValid)
                {
                    // A non-empty record number must also pass the validation service. isValid is
                    // already true here, so &= simply takes the service's answer, and a failure
                    // gets its message at once whatever the groups say.
                    isValid &= _medicalRecordNumberInformationService
                        .MedicalRecordNumberValidationService.IsValid(currentString);
                    if (!isValid)
                    {
                        // If invalid include validation error
                        validationErrorMessageProperty?.SetValue(modelValue,
                            $"{displayName} {UserInterfaceStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}");
                    }
                }
            }
            else
            {
                // Every other holder counts as filled when its Value is not null, so false, 0 and
                // Guid.Empty all pass.
                isValid = currentValue != null;
            }
            // Records the result under the field number. IsAnyGroupValid, read next, depends on
            // the results recorded so far.
            MandatoryFields.SetFieldNumberValid(fieldNumber, isValid);
            // The message depends on all groups, not on this field alone. While MandatoryFields
            // reports some group valid, an empty required field gets no message here.
            if (!MandatoryFields.IsAnyGroupValid)
            {
                validationErrorMessageProperty?.SetValue(modelValue,
                    $"{displayName} {UserInterfaceStringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}");
            }
        }

        #endregion
    }
}
