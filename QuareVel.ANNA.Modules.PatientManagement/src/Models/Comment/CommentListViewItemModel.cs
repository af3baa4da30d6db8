/*
 * Holds the editable state of one predefined comment row: name, active flag, id, language id,
 * modified time and one text per language, each wrapped in a state-tracking value. Every wrapper
 * setter detaches OnPropertyChanged from the old wrapper and attaches it to the new one. Edits
 * inside a wrapper therefore resurface as row notifications and a recomputed IsChanged.
 * TransComment reads or writes the translation whose Name equals TransLanguage. Commit and Revert
 * accept or roll back the edits. The indexer and Error report validation of CommentName.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;

using QuareVel.ANNA.Modules.PatientManagement.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Extensions.Contracts.Services;

using System.ComponentModel;
using System.Text;
using StringResources = QuareVel.ANNA.Modules.PatientManagement.Resources.StringResources;

namespace QuareVel.ANNA.Modules.PatientManagement.Models.Comment;

public class CommentListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
    private readonly IEnumerableExtensionsService _enumerableService;
    /// <summary>
    /// Set while the indexer runs, so OnPropertyChanged ignores notifications caused by assigning
    /// ValidationError.
    /// </summary>
    private bool _isValidating = false;

    /// <summary>
    /// Changing the language changes which translation TransComment resolves to, so TransComment is
    /// re-announced.
    /// </summary>
    public string TransLanguage { get => GetProperty(() => TransLanguage); set { SetProperty(() => TransLanguage, value); RaisePropertyChanged(nameof(TransComment)); } }

    public StateDataType<string?> CommentName { get => GetProperty(() => CommentName); set { if (CommentName != null) { CommentName.PropertyChanged -= OnPropertyChanged; } SetProperty(() => CommentName, value); if (CommentName != null) { CommentName.PropertyChanged += OnPropertyChanged; } RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<string?>? TransComment
    {
        // Yields null when no translation's Name matches TransLanguage.
        get => Translations.Value!.FirstOrDefault(d => d.Name == TransLanguage)?.Text;
        set
        {
            if (TransComment != null) { TransComment.PropertyChanged -= OnPropertyChanged; }
            // When no entry has the current language, the assigned value is dropped.
            if (Translations.Value!.Any(d => d.Name == TransLanguage))
            {
                Translations.Value!.First(d => d.Name == TransLanguage).Text = value!;
            }
            if (TransComment != null) { TransComment.PropertyChanged += OnPropertyChanged; }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Unhooks the old wrapper and every item's Text, then hooks the new ones. A non-null list is
    /// rewrapped with the list itself, a copy whose items are cloned through the copy constructor,
    /// and a comparer. That comparer calls two lists equal only when neither holds an item with
    /// IsChanged true; if one item's Text was edited, it returns false.
    /// </summary>
    public StateDataType<List<CommentListViewLanguageText>?> Translations { get => GetProperty(() => Translations); set { if (Translations != null) { Translations.PropertyChanged -= OnPropertyChanged; foreach (var item in Translations?.Value ?? []) { item.Text.PropertyChanged -= OnPropertyChanged; } } StateDataType<List<CommentListViewLanguageText>?> @default = value?.Value != null ? new(value.Value, value.Value.Select((CommentListViewLanguageText item) => new CommentListViewLanguageText(item)).ToList(), _enumerableService.CreateComparerForElements([], (List<CommentListViewLanguageText>? x, List<CommentListViewLanguageText>? y) => !(x?.Any((CommentListViewLanguageText o) => o?.IsChanged ?? false) ?? true) && !(y?.Any((CommentListViewLanguageText o) => o?.IsChanged ?? false) ?? true))) : value; SetProperty(() => Translations, @default); if (Translations != null) { Translations.PropertyChanged += OnPropertyChanged; foreach (var item in Translations?.Value ?? []) { item.Text.PropertyChanged += OnPropertyChanged; } } RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<bool> IsActive { get => GetProperty(() => IsActive); set { if (IsActive != null) { IsActive.PropertyChanged -= OnPropertyChanged; } SetProperty(() => IsActive, value); if (IsActive != null) { IsActive.PropertyChanged += OnPropertyChanged; } RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<Guid> Id { get => GetProperty(() => Id); set { if (Id != null) { Id.PropertyChanged -= OnPropertyChanged; } SetProperty(() => Id, value); if (Id != null) { Id.PropertyChanged += OnPropertyChanged; } RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<string?>? CommentLanguageId { get => GetProperty(() => CommentLanguageId); set { if (CommentLanguageId != null) { CommentLanguageId.PropertyChanged -= OnPropertyChanged; } SetProperty(() => CommentLanguageId, value); if (CommentLanguageId != null) { CommentLanguageId.PropertyChanged += OnPropertyChanged; } RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<DateTime>? Modified { get => GetProperty(() => Modified); set { if (Modified != null) { Modified.PropertyChanged -= OnPropertyChanged; } SetProperty(() => Modified, value); if (Modified != null) { Modified.PropertyChanged += OnPropertyChanged; } RaisePropertyChanged(nameof(IsChanged)); } }

    /// <summary>
    /// Requires Translations and its list to be set.
    /// </summary>
    private bool IsAnyTextChanged => Translations.Value!.Any(d => d.IsChanged);
    /// <summary>
    /// Only the name, the active flag and the texts count; Id, CommentLanguageId and Modified edits
    /// do not.
    /// </summary>
    public bool IsChanged => CommentName?.IsChanged == true || IsActive?.IsChanged == true || IsAnyTextChanged == true;
    public bool IsNew { get; set; }

    public CommentListViewItemModel(IEnumerableExtensionsService enumerableService, string commentName, string transLanguage, DtoPredefinedCommentTranslations predefinedCommentTranslations, Dictionary<string, string> languages, bool isNew)
    {
        // Must run before Translations is assigned, because that setter uses the service to build
        // its comparer.
        _enumerableService = enumerableService ?? throw new ArgumentNullException(nameof(enumerableService));

        TransLanguage = transLanguage;
        Id = predefinedCommentTranslations.PredefinedComment!.Id;
        CommentLanguageId = predefinedCommentTranslations.PredefinedComment.CommentLanguageId;
        IsActive = predefinedCommentTranslations.PredefinedComment.IsActive ?? false;
        Modified = predefinedCommentTranslations.PredefinedComment.Modified;

        IsNew = isNew;

        CommentName = commentName;
        // One entry per language pair, with the key as the code and the value as the display name;
        // the text comes from the DTO when it has that key. Example: languages {de: German, fr:
        // French} with DTO {de: Hallo} give de with Hallo and fr with null.
        Translations = languages.Select(item => new CommentListViewLanguageText(item.Key, item.Value, (predefinedCommentTranslations.Translations?.ContainsKey(item.Key) ?? false) ? predefinedCommentTranslations.Translations![item.Key] : default)).ToList();
    }

    public void Commit()
    {
        Id!.Commit();
        IsActive?.Commit();
        // Re-runs the setter with the current list, so a new wrapper and fresh item copies are
        // built from it.
        Translations = Translations?.Value;
        // Each text wrapper is committed too, so item IsChanged stops reporting the saved edits.
        foreach (var item in Translations!.Value!)
        {
            item.Text.Commit();
        }
        CommentName!.Commit();
        RaisePropertyChanged(nameof(CommentName));
        RaisePropertyChanged(nameof(TransComment));
        IsNew = false;
    }

    public void Revert()
    {
        Id?.Revert();
        IsActive?.Revert();
        // Re-runs the setter with the original list rather than reverting each item's text. IsNew
        // is left as it is.
        Translations = Translations?.OriginalValue;
        CommentName!.Revert();
        RaisePropertyChanged(nameof(CommentName));
        RaisePropertyChanged(nameof(TransComment));
    }

    /// <summary>
    /// Shared by every hooked wrapper. Only the name, TransComment and IsActive are re-raised by
    /// name, while any sender refreshes IsChanged.
    /// </summary>
    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (_isValidating == true) { return; }
        if (sender == CommentName) { RaisePropertyChanged(nameof(CommentName)); }
        if (sender == TransComment) { RaisePropertyChanged(nameof(TransComment)); }
        if (sender == IsActive) { RaisePropertyChanged(nameof(IsActive)); }
        RaisePropertyChanged(nameof(IsChanged));
    }

    /// <summary>
    /// Collects only CommentName's error and is empty when there is none.
    /// </summary>
    public string Error { get { StringBuilder errors = new(); if (CommentName?.ValidationError?.Length > 0) { errors.AppendLine($"{CommentName?.ValidationError}"); } return $"{errors}"; } }
    public string? this[string columnName]
    {
        // Always returns null; the message is stored on CommentName.ValidationError and surfaces
        // through Error.
        get
        {
            _isValidating = true;

            if (columnName == nameof(CommentName) && CommentName != null)
            {
                CommentName.ValidationError = null;

                // A null or empty name gets the field label joined with the invalid-field text.
                if (string.IsNullOrEmpty(CommentName.Value))
                    CommentName.ValidationError = $"{StringResources.Comment_Comment_LayoutItem_Label} {QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
            }

            _isValidating = false;
            return null;
        }
    }
}
