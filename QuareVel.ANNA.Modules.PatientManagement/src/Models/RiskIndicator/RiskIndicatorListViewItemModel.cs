/*
 * Holds one editable risk indicator row for a list view, with each field wrapped in a
 * change-tracking StateDataType so the row can report IsChanged, commit a new baseline or revert.
 * Each wrapper setter detaches OnPropertyChanged from the old wrapper and attaches it to the new
 * one, so edits inside a wrapper surface as row-level notifications and a fresh IsChanged.
 * Per-language texts live in Translations, one RiskIndicatorListViewLanguageText per language.
 * TransTitle and TransDescription expose the entry whose Name matches TransLanguage. Validation
 * runs through IDataErrorInfo: the indexer writes Title's ValidationError and Error reads it back.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.Extensions.Contracts.Model;
using QuareVel.Extensions.Contracts.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace QuareVel.ANNA.Modules.PatientManagement.Models.RiskIndicator
{
    public class RiskIndicatorListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        /// <summary>
        /// Used only by the Translations setter to build the list comparer, so it must be assigned
        /// before Translations is first set.
        /// </summary>
        private readonly IEnumerableExtensionsService _enumerableService;
        /// <summary>
        /// Set while the indexer validates Title, so OnPropertyChanged ignores the notifications
        /// caused by writing ValidationError.
        /// </summary>
        private bool _isValidating;
        /// <summary>
        /// Selects which Translations entry TransTitle and TransDescription point at; changing it
        /// re-raises both so bindings fetch the other language's texts.
        /// </summary>
        public string TransLanguage
        {
            get => GetProperty(() => TransLanguage);
            set
            {
                SetProperty(() => TransLanguage, value);
                RaisePropertyChanged(nameof(TransTitle));
                RaisePropertyChanged(nameof(TransDescription));
            }
        }
        /// <summary>
        /// Each wrapper setter follows the same order: detach from the old wrapper, store, attach
        /// to the new one, then raise IsChanged; skipping the detach would leave a replaced wrapper
        /// still driving this row's notifications.
        /// </summary>
        public StateDataType<string> Title
        {
            get => GetProperty(() => Title);
            set
            {
                if (Title != null)
                    Title.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Title, value);

                if (Title != null)
                    Title.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> Description
        {
            get => GetProperty(() => Description);
            set
            {
                if (Description != null)
                    Description.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Description, value);

                if (Description != null)
                    Description.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> TransTitle
        {
            // Finds the entry whose Name equals TransLanguage; if none matches, for example when
            // TransLanguage is null or not among the languages passed in, the result is null.
            get => Translations.Value.FirstOrDefault(d => d.Name == TransLanguage)?.Title;
            set
            {
                if (TransTitle != null)
                    TransTitle.PropertyChanged -= OnPropertyChanged;

                // The value is written into the matching entry, whose own Title setter rewires
                // that entry's handler; when no entry matches, the value is dropped and TransTitle
                // stays null.
                if (Translations.Value.Any(d => d.Name == TransLanguage))
                {
                    var currentLanguage = Translations.Value.First(d => d.Name == TransLanguage);
                    currentLanguage.Title = value;
                }

                if (TransTitle != null)
                    TransTitle.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> TransDescription
        {
            // Mirrors TransTitle, but for the description text of the current language's entry.
            get => Translations.Value.FirstOrDefault(d => d.Name == TransLanguage)?.Description;
            set
            {
                if (TransDescription != null)
                    TransDescription.PropertyChanged -= OnPropertyChanged;

                if (Translations.Value.Any(d => d.Name == TransLanguage))
                {
                    var currentLanguage = Translations.Value.First(d => d.Name == TransLanguage);
                    currentLanguage.Description = value;
                }

                if (TransDescription != null)
                    TransDescription.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<List<RiskIndicatorListViewLanguageText>> Translations
        {
            get => GetProperty(() => Translations);
            set
            {
                // Detaches from the old wrapper and from every item text wrapper, so texts from a
                // replaced list no longer raise notifications on this row.
                if (Translations != null)
                {
                    Translations.PropertyChanged -= OnPropertyChanged;

                    foreach (var item in Translations?.Value ?? [])
                    {
                        item.Title.PropertyChanged -= OnPropertyChanged;
                        item.Description.PropertyChanged -= OnPropertyChanged;
                    }
                }

                StateDataType<List<RiskIndicatorListViewLanguageText>> newValue = value; 
                if (value?.Value != null)
                {
                    // Each item is copied through the copy constructor, giving the new wrapper a
                    // second list with its own text wrappers instead of sharing them with the
                    // incoming list.
                    var cloned = value.Value
                       .Select(item => new RiskIndicatorListViewLanguageText(item))
                       .ToList();

                    // Create a comparer that leverages the IsChanged flag
                    var comparer = _enumerableService.CreateComparerForElements<List<RiskIndicatorListViewLanguageText>>(Array.Empty<List<RiskIndicatorListViewLanguageText>>(),
                           (List<RiskIndicatorListViewLanguageText> x, List<RiskIndicatorListViewLanguageText> y) =>
                                  (x?.Any(o => o?.IsChanged ?? false) == false) && (y?.Any(o => o?.IsChanged ?? false) == false)
                    );
                    // The comparer treats two lists as equal only when neither holds a changed
                    // item, so the wrapper's change state follows the items' IsChanged flags
                    // rather than a comparison of texts. A value whose Value is null is stored as
                    // passed, without cloning.
                    newValue = new StateDataType<List<RiskIndicatorListViewLanguageText>>(value.Value, cloned, comparer);
                }

                // Pass the new value to the base property setter
                SetProperty(() => Translations, newValue);

                // Handlers are attached to the items of the list that the stored wrapper exposes
                // as Value, so edits to those texts reach OnPropertyChanged.
                if (Translations != null)
                {
                    Translations.PropertyChanged += OnPropertyChanged;
                    foreach (var item in Translations?.Value ?? [])
                    {
                        item.Title.PropertyChanged += OnPropertyChanged;
                        item.Description.PropertyChanged += OnPropertyChanged;
                    }
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<bool> IsActive
        {
            get => GetProperty(() => IsActive);
            set
            {
                if (IsActive != null)
                    IsActive.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => IsActive, value);

                if (IsActive != null)
                    IsActive.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<Guid> Id
        {
            get => GetProperty(() => Id);
            set
            {
                if (Id != null)
                    Id.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Id, value);

                if (Id != null)
                    Id.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> Code
        {
            get => GetProperty(() => Code);
            set
            {
                if (Code != null)
                    Code.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Code, value);

                if (Code != null)
                    Code.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<int?> OrderNumber
        {
            get => GetProperty(() => OrderNumber);
            set
            {
                if (OrderNumber != null)
                    OrderNumber.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => OrderNumber, value);

                if (OrderNumber != null)
                    OrderNumber.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> TitleLanguageId
        {
            get => GetProperty(() => TitleLanguageId);
            set
            {
                if (TitleLanguageId != null)
                    TitleLanguageId.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => TitleLanguageId, value);

                if (TitleLanguageId != null)
                    TitleLanguageId.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> DescriptionLanguageId
        {
            get => GetProperty(() => DescriptionLanguageId);
            set
            {
                if (DescriptionLanguageId != null)
                    DescriptionLanguageId.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => DescriptionLanguageId, value);

                if (DescriptionLanguageId != null)
                    DescriptionLanguageId.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<DateTime> Modified
        {
            get => GetProperty(() => Modified);
            set
            {
                if (Modified != null)
                    Modified.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Modified, value);

                if (Modified != null)
                    Modified.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        /// <summary>
        /// Only Title, Description, IsActive, Code, OrderNumber and the translation texts count;
        /// Id, the two language ids and Modified never make the row changed.
        /// </summary>
        public bool IsChanged => Title?.IsChanged == true || Description?.IsChanged == true || IsActive?.IsChanged == true || Code?.IsChanged == true || OrderNumber?.IsChanged == true || IsAnyTextChanged;
        /// <summary>
        /// Reads Translations.Value directly, so it expects Translations to have been set, as the
        /// constructor does.
        /// </summary>
        private bool IsAnyTextChanged => Translations.Value.Any(item => item.IsChanged);
        public bool IsNew { get; set; }
        /// <summary>
        /// The service is stored first because the Translations assignment at the end needs it.
        /// Plain values reach the StateDataType properties through its implicit conversion; a null
        /// IsActive becomes true and a null Code becomes an empty string.
        /// </summary>
        public RiskIndicatorListViewItemModel(IEnumerableExtensionsService enumerableService, string title, string description, string transLanguage, DtoRiskIndicatorTranslations riskIndicatorTranslations, Dictionary<string, string> languages, bool isNew)
        {
            _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));
            TransLanguage = transLanguage;
            Id = riskIndicatorTranslations.RiskIndicator.Id;
            TitleLanguageId = riskIndicatorTranslations.RiskIndicator.NameLanguageId;
            DescriptionLanguageId = riskIndicatorTranslations.RiskIndicator.DescriptionLanguageId;
            Code = riskIndicatorTranslations.RiskIndicator.Code ?? "";
            OrderNumber = riskIndicatorTranslations.RiskIndicator.OrderNumber;
            IsActive = riskIndicatorTranslations.RiskIndicator.IsActive ?? true;
            Modified = riskIndicatorTranslations.RiskIndicator.Modified;
            IsNew = isNew;
            Title = title;
            Description = description;

            // Builds one entry per key in languages, taking texts from the DTO dictionaries or
            // null where a key is missing. For example, languages {en: English, de: German} with
            // NameTranslations {en: Fall risk} and no DescriptionTranslations yields en with title
            // Fall risk and a null description, and de with both texts null.
            Translations = languages
                .Select(item => {
                    bool nameExists = riskIndicatorTranslations.NameTranslations?.ContainsKey(item.Key) ?? false;
                    bool descriptionExists = riskIndicatorTranslations.DescriptionTranslations?.ContainsKey(item.Key) ?? false;

                    return new RiskIndicatorListViewLanguageText(
                        item.Key,
                        item.Value,
                        nameExists ? riskIndicatorTranslations.NameTranslations[item.Key] : null,
                        descriptionExists ? riskIndicatorTranslations.DescriptionTranslations[item.Key] : null
                    );
                })
                .ToList();
        }
        /// <summary>
        /// Makes the current values the new baseline; Id is called without a null check, so Commit
        /// expects Id to be set.
        /// </summary>
        public void Commit()
        {
            Id.Commit();
            IsActive?.Commit();
            Code?.Commit();
            OrderNumber?.Commit();
            // Reassigning Translations from its current list rebuilds the wrapper with fresh
            // clones and rewires every item handler; the loop then commits each text wrapper of
            // the rebuilt list.
            Translations = Translations?.Value;
            foreach (var item in Translations.Value)
            {
                item.Title.Commit();
                item.Description.Commit();
            }
            Title.Commit();
            Description.Commit();

            // Re-raised so bindings re-read the texts after the commits; TransTitle and
            // TransDescription now resolve to entries of the rebuilt Translations list.
            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(Description));
            RaisePropertyChanged(nameof(TransTitle));
            RaisePropertyChanged(nameof(TransDescription));

            // Cleared only here; Revert leaves IsNew as it was.
            IsNew = false;
        }
        /// <summary>
        /// Translations is not reverted in place but rebuilt from its OriginalValue, which also
        /// rewires the item handlers. TitleLanguageId, DescriptionLanguageId and Modified are left
        /// untouched, as in Commit.
        /// </summary>
        public void Revert()
        {
            Id?.Revert();
            IsActive?.Revert();
            Code?.Revert();
            OrderNumber?.Revert();
            Translations = Translations?.OriginalValue;
            Title.Revert();
            Description.Revert();

            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(Description));
            RaisePropertyChanged(nameof(TransTitle));
            RaisePropertyChanged(nameof(TransDescription));
        }
        /// <summary>
        /// Maps the sender back to a property by reference, so only the wrapper currently stored in
        /// a property raises that property's name. TransTitle and TransDescription match only the
        /// entry for TransLanguage, so texts of other languages, Id and the language ids raise only
        /// IsChanged.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isValidating)
                return; // Don't propagate while isValidating

            // Finally, notify the view (the row) that something changed
            if (sender == Title)
                RaisePropertiesChanged(nameof(Title));
            if (sender == Description)
                RaisePropertiesChanged(nameof(Description));
            if (sender == Code)
                RaisePropertiesChanged(nameof(Code));
            if (sender == OrderNumber)
                RaisePropertiesChanged(nameof(OrderNumber));
            if (sender == TransTitle)
                RaisePropertiesChanged(nameof(TransTitle));
            if (sender == TransDescription)
                RaisePropertiesChanged(nameof(TransDescription));
            if (sender == IsActive)
                RaisePropertiesChanged(nameof(IsActive));

            RaisePropertyChanged(nameof(IsChanged));
        }
        /// <summary>
        /// Only Title contributes, one line per message; the result is an empty string when Title
        /// has no validation error or is null.
        /// </summary>
        public string Error
        {
            get
            {
                // Build an error message for the entire record
                var message = new StringBuilder();
                if (Title?.ValidationError?.Length > 0)
                    message.AppendLine(Title?.ValidationError);
                return message.ToString();
            }
        }
        /// <summary>
        /// Returns null for every column, so a message reaches the view only through
        /// Title.ValidationError and Error; validation happens as a side effect of the lookup.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                // Mark as validating to avoid infinite loops
                _isValidating = true;

                // Validate the Title property
                if (columnName == nameof(Title) && Title != null)
                {
                    // Set a default state (no error)
                    Title.ValidationError = null;
                    // A null or empty Title fails, giving the indicator name label, a space, and
                    // the generic invalid-field text.
                    if (string.IsNullOrEmpty(Title.Value))
                    {
                        Title.ValidationError = QuareVel.ANNA.Modules.PatientManagement.Resources.StringResources.RiskIndicator_Name_LayoutItem_Label + " " + QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                    }
                }

                // Done validating
                _isValidating = false;

                return null;
            }
        }
    }
}
