/*
 * Holds a user's editable personal settings as StateDataType wrappers: a new password and its
 * repetition, language, default facility, the patient data load option with two flags, and a
 * modification date. Each wrapper carries its own change state, pending value and validation
 * error. Every setter detaches this model's handler from the old wrapper and attaches it to the
 * new one, so edits inside a wrapper surface as change notifications for that property and for
 * IsChanged. Commit and Revert apply or discard pending edits across the wrappers. Validation runs
 * through the IDataErrorInfo indexer, which writes error texts into the Password and Verification
 * wrappers, and Error joins the texts of Password, Verification and Language.
 */
using System;
using System.ComponentModel;
using System.Text;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.Infrastructure;
using QuareVel.PatientManagement.Model;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;

namespace QuareVel.ANNA.Modules.PersonalSetting.Models
{
    /// <summary>
    /// ViewItemModel für die Personal Settings
    /// </summary>
    public class PersonalSettingsViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        /// <summary>
        /// Used only by the indexer. Its result is a pair: the first item says whether the password
        /// meets the complexity rules, and the second is a message id that is turned into text
        /// through _messageIdService.
        /// </summary>
        private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
        /// <summary>
        /// Turns the message id from a failed complexity check into the error text stored on the
        /// Password or Verification wrapper.
        /// </summary>
        private readonly IProvideMessageIdInformationService _messageIdService;
        /// <summary>
        /// True only while the indexer runs. While it is set, OnPropertyChanged ignores every
        /// wrapper notification, so the ValidationError assignments made during validation are not
        /// forwarded as property changes of this model.
        /// </summary>
        private bool _isValidating;

        /// <summary>
        /// Das neue Passwort des Benutzers
        /// </summary>
        public StateDataType<string> Password
        {
            get => GetProperty(() => Password);
            set
            {
                // Unsubscribe from the outgoing wrapper first. If this step were skipped, a
                // replaced wrapper still referenced elsewhere would keep raising notifications
                // into this model under the new property's name.
                if (Password != null)
                {
                    Password.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => Password, value);

                if (Password != null)
                {
                    Password.PropertyChanged += OnPropertyChanged;
                }
                // IsChanged is computed from the current wrappers, so swapping in a different
                // wrapper can change it even though no wrapper event fires.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Die Wiederholung für das neue Passwort des Benutzers
        /// </summary>
        public StateDataType<string> Verification
        {
            get => GetProperty(() => Verification);
            set
            {
                if (Verification != null)
                {
                    Verification.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => Verification, value);

                if (Verification != null)
                {
                    Verification.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Die Legacy ANNA Messsprache des Benutzers
        /// </summary>
        public StateDataType<BindableNameValueObject<string, string>> Language
        {
            get => GetProperty(() => Language);
            set
            {
                if (Language != null)
                {
                    Language.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => Language, value);

                if (Language != null)
                {
                    Language.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Die Default Facility des Benutzers
        /// </summary>
        public StateDataType<BindableNameValueObject<string, Guid?>> DefaultFacility
        {
            get => GetProperty(() => DefaultFacility);
            set
            {
                if (DefaultFacility != null)
                {
                    DefaultFacility.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => DefaultFacility, value);

                if (DefaultFacility != null)
                {
                    DefaultFacility.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Das Datum der letzten Konfigurationsänderung des Benutzers
        /// </summary>
        public StateDataType<DateTime> Modified
        {
            // Modified is wired like the other wrappers, but it is not part of IsChanged and
            // OnPropertyChanged has no branch for it. An edit to it therefore raises only
            // IsChanged, whose value it does not affect.
            get => GetProperty(() => Modified);
            set
            {
                if (Modified != null)
                {
                    Modified.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => Modified, value);

                if (Modified != null)
                {
                    Modified.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Benutzer spezifische Patientendaten Ladeoption
        /// </summary>
        public StateDataType<BindableNameValueObject<string, DataLoadOption>> PatientDataLoadOption
        {
            get => GetProperty(() => PatientDataLoadOption);
            set
            {
                if (PatientDataLoadOption != null)
                {
                    PatientDataLoadOption.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientDataLoadOption, value);

                if (PatientDataLoadOption != null)
                {
                    PatientDataLoadOption.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Benutzer spezifische Konfiguration des Patient Ladeoption IncludeWorklist
        /// </summary>
        public StateDataType<bool> PatientDataLoadOptionIncludeWorklist
        {
            get => GetProperty(() => PatientDataLoadOptionIncludeWorklist);
            set
            {
                if (PatientDataLoadOptionIncludeWorklist != null)
                {
                    PatientDataLoadOptionIncludeWorklist.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientDataLoadOptionIncludeWorklist, value);

                if (PatientDataLoadOptionIncludeWorklist != null)
                {
                    PatientDataLoadOptionIncludeWorklist.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Benutzer spezifische Konfiguration für die Messungenauswahl Patient Ladeoption
        /// </summary>
        public StateDataType<bool> PatientSelectLinkedTests
        {
            get => GetProperty(() => PatientSelectLinkedTests);
            set
            {
                if (PatientSelectLinkedTests != null)
                {
                    PatientSelectLinkedTests.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => PatientSelectLinkedTests, value);

                if (PatientSelectLinkedTests != null)
                {
                    PatientSelectLinkedTests.PropertyChanged += OnPropertyChanged;
                }
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Gibt an, ob eine Passwortänderung erforderlich ist.
        /// </summary>
        public bool? IsPasswordChangeRequired { get; set; }

        /// <summary>
        /// Gibt an, ob das Model geändert wurde
        /// </summary>
        public bool IsChanged =>
        (Password?.IsChanged ?? false) ||
        (Verification?.IsChanged ?? false) ||
        (Language?.IsChanged ?? false) ||
        (DefaultFacility?.IsChanged ?? false) ||
        (PatientDataLoadOption?.IsChanged ?? false) ||
        (PatientDataLoadOptionIncludeWorklist?.IsChanged ?? false) ||
        (PatientSelectLinkedTests?.IsChanged ?? false);


        /// <summary>
        /// Gibt an, ob das Model neu erzeugt wurde
        /// </summary>
        public bool IsNew
        {
            // Commit sets this to false. Nothing in this file sets it to true.
            get => GetProperty(() => IsNew);
            set => SetProperty(() => IsNew, value);
        }


        /// <summary>
        ///  Initialisiert eine neue Instanz der <see cref="PersonalSettingsViewItemModel"/> Klasse.
        /// </summary>
        /// <param name="passwordComplexityValidationService">Prüfung der Passwortforderungen im Falle einer Passwortänderung</param>
        /// <param name="messageIdService">Message Id Service</param>
        /// <param name="isPasswordChangeRequired">Gibt an, ob eine Passwortänderung erforderlich ist</param>
        /// <exception cref="ArgumentNullException">Falls einer der Services null ist.</exception>
        public PersonalSettingsViewItemModel(IValidatePasswordComplexityService passwordComplexityValidationService,
            IProvideMessageIdInformationService messageIdService,
            bool? isPasswordChangeRequired)
        {
            // Both services are required up front, so the indexer can use them without further
            // checks.
            if (passwordComplexityValidationService == null)
            {
                throw new ArgumentNullException(nameof(passwordComplexityValidationService));
            }
            if (messageIdService == null)
            {
                throw new ArgumentNullException(nameof(messageIdService));
            }

            _passwordComplexityValidationService = passwordComplexityValidationService;
            _messageIdService = messageIdService;

            // Each wrapper is assigned through its setter so the change handler gets attached.
            // Both password fields start as empty strings, so they compare equal in the indexer
            // until the user types.
            Password = new StateDataType<string>(string.Empty);
            Verification = new StateDataType<string>(string.Empty);
            Language = new StateDataType<BindableNameValueObject<string, string>>(null);
            DefaultFacility = new StateDataType<BindableNameValueObject<string, Guid?>>(null);
            // new DateTime() is DateTime.MinValue, which serves as the initial value before real
            // settings are loaded.
            Modified = new StateDataType<DateTime>(new DateTime());
            PatientDataLoadOption = new StateDataType<BindableNameValueObject<string, DataLoadOption>>(null);
            PatientDataLoadOptionIncludeWorklist = new StateDataType<bool>(false);
            PatientSelectLinkedTests = new StateDataType<bool>(false);
            // Null is allowed here. The indexer treats null as "not required" through its ?? false
            // check.
            IsPasswordChangeRequired = isPasswordChangeRequired;
        }

        /// <summary>
        ///  Aktualisiere die Technischen Wert mit den Benutzer Werte.
        /// </summary>
        public void Commit()
        {
            // Every wrapper is dereferenced directly, so none of them may have been set to null.
            // The constructor creates all of them. IsNew is cleared only after all wrappers have
            // been committed.
            Password.Commit();
            Verification.Commit();
            Language.Commit();
            Modified.Commit();
            DefaultFacility.Commit();
            PatientDataLoadOption.Commit();
            PatientDataLoadOptionIncludeWorklist.Commit();
            PatientSelectLinkedTests.Commit();

            IsNew = false;
        }

        /// <summary>
        ///  Mache alle Inhalte Benutzer änderungen rückgängig.
        /// </summary>
        public void Revert()
        {
            // Reverting leaves IsNew unchanged. Modified is the only wrapper accessed
            // null-conditionally here.
            Password.Revert();
            Verification.Revert();
            Language.Revert();
            Modified?.Revert();
            DefaultFacility.Revert();
            PatientDataLoadOption.Revert();
            PatientDataLoadOptionIncludeWorklist.Revert();
            PatientSelectLinkedTests.Revert();
        }

        /// <summary>
        /// Identifies the wrapper that fired by comparing the sender reference against each
        /// property, then re-raises that property's name, followed by IsChanged in every case. For
        /// example, typing into the Verification wrapper raises Verification and then IsChanged, so
        /// bound views re-read both the value and the change state.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // This return covers the IsChanged notification too. Changes made during validation
            // produce no notification at all.
            if (_isValidating)
            {
                return;
            }

            if (sender == Password)
            {
                RaisePropertyChanged(nameof(Password));
            }
            if (sender == Verification)
            {
                RaisePropertyChanged(nameof(Verification));
            }
            if (sender == Language)
            {
                RaisePropertyChanged(nameof(Language));
            }
            if (sender == DefaultFacility)
            {
                RaisePropertyChanged(nameof(DefaultFacility));
            }
            if (sender == PatientDataLoadOption)
            {
                RaisePropertyChanged(nameof(PatientDataLoadOption));
            }
            if (sender == PatientDataLoadOptionIncludeWorklist)
            {
                RaisePropertyChanged(nameof(PatientDataLoadOptionIncludeWorklist));
            }
            if (sender == PatientSelectLinkedTests)
            {
                RaisePropertyChanged(nameof(PatientSelectLinkedTests));
            }

            RaisePropertyChanged(nameof(IsChanged));
        }

        /// <summary>
        ///  Gets a message that describes any validation errors for this object.
        /// </summary>
        public string Error
        {
            get
            {
                // Only Password, Verification and Language contribute. The indexer writes errors
                // only to the two password wrappers, so the Language text would have to be set
                // elsewhere.
                var result = new StringBuilder();
                if (Password?.ValidationError?.Length > 0)
                {
                    result.AppendLine(Password?.ValidationError);
                }
                if (Verification?.ValidationError?.Length > 0)
                {
                    result.AppendLine(Verification?.ValidationError);
                }
                if (Language?.ValidationError?.Length > 0)
                {
                    result.AppendLine(Language?.ValidationError);
                }

                // With no errors this returns an empty string, not null. Each error ends with a
                // line break. A mismatch writes the same text to both password wrappers, so that
                // text appears twice.
                return result.ToString();
            }
        }

        /// <summary>
        ///  Validiert die eingegebenen Daten auf korrektheit.
        /// </summary>
        /// <param name="columnName">Wird ignoriert da es für WPF keine vollständige IDataErrorInfo Implementierung gibt, jedes Property löst eine Validierung aus.</param>
        /// <returns>Wird ignoriert da es für WPF keine vollständige IDataErrorInfo Implementierung gibt, jedes Property löst eine Validierung aus.</returns>
        public string this[string columnName]
        {
            get
            {
                // Runs three steps in order: the required-password check, clearing errors when
                // nothing is changed, and, for the two password columns only, re-checking match
                // and complexity. Step three clears its errors first and so overrides step one for
                // those columns. For example, with a required change, Language edited and Password
                // empty, a query for Language keeps the missing-password error. A query for
                // Password instead clears it, finds "" equal to "", and runs the complexity check
                // only if a password wrapper itself changed.
                _isValidating = true;

                // Falls das Passwort geändert werden muss, darf es nicht leer sein
                if (IsChanged)
                {
                    // A null IsPasswordChangeRequired counts as false, so the missing-password
                    // error appears only when the flag is explicitly true.
                    if ((IsPasswordChangeRequired ?? false) && string.IsNullOrEmpty(Password.Value))
                    {
                        Password.ValidationError = StringResources.Settings_Validation_MissingPassword;
                        Verification.ValidationError =
                            StringResources.Settings_Validation_MissingPassword;
                    }
                }

                // Ist keine Property geändert darf auch keine Validierung stattfinden 
                if (!IsChanged)
                {
                    // Once every wrapper is back at its committed state, all password errors are
                    // dropped, including one set by an earlier query.
                    Password.ValidationError = null;
                    Verification.ValidationError = null;
                }

                // Falls sich das Passwort geändert hat prüfe die Komplexität der neuen Passwörter

                if (columnName == nameof(Password) ||
                    columnName == nameof(Verification))
                {
                    // Start both fields from a clean state, so errors left over from a previous
                    // keystroke never remain after a recheck.
                    Password.ValidationError = null;
                    Verification.ValidationError = null;

                    // The comparison is ordinal, so it is case-sensitive and culture-independent:
                    // "abc" and "ABC" count as a mismatch, and two nulls count as equal. A
                    // mismatch takes precedence, and complexity is not checked until the two
                    // values match.
                    if (string.CompareOrdinal(Password.Value, Verification.Value) != 0)
                    {
                        Password.ValidationError = StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
                        Verification.ValidationError =
                            StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
                    }
                    else if (_passwordComplexityValidationService != null)
                    {
                        // Skips the complexity check when neither password wrapper differs from
                        // its committed value, so two untouched empty fields produce no complexity
                        // error.
                        if (Password.IsChanged || Verification.IsChanged)
                        {
                            // Both values are checked separately even though they are equal at
                            // this point, so both fields show the same result. A failed check
                            // stores the message text for its id, and a passing check clears the
                            // field's error.
                            var passwordResult = _passwordComplexityValidationService.IsPasswordComplexitySatisfied(Password.Value);
                            Password.ValidationError =
                                passwordResult.Item1
                                    ? null
                                    : _messageIdService?.GetMessageTextOrDefault(passwordResult.Item2, null);

                            var verificationResult = _passwordComplexityValidationService.IsPasswordComplexitySatisfied(Verification.Value);
                            Verification.ValidationError =
                                    verificationResult.Item1
                                        ? null
                                        : _messageIdService?.GetMessageTextOrDefault(verificationResult.Item2, null);
                        }
                    }
                }

                // Re-enables forwarding of wrapper notifications after all ValidationError
                // assignments are done.
                _isValidating = false;

                // Errors reach the view only through the wrappers' ValidationError and through
                // Error. The indexer itself never reports a message.
                return null;
            }
        }
    }
}
