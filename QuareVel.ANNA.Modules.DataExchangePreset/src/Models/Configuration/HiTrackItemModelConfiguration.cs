/*
 * Holds editable import and export settings for one list view item, with each setting wrapped in a
 * StateDataType that tracks its own change state and validation error. The constructor fills the
 * wrappers from a HiTrackConfigurationSetting and turns its pick-list bit mask into checkable
 * items. Each setter moves the PropertyChanged subscription from the old wrapper to the new one,
 * so a change inside any wrapper or check item is raised again under the owning property name,
 * along with IsChanged. The IDataErrorInfo indexer writes errors into the wrappers instead of
 * returning them, and Error joins those texts. Commit and Revert pass through to every wrapper and
 * check item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DevExpress.Mvvm;
using JetBrains.Annotations;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.Extensions;
using QuareVel.Infrastructure;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration
{
    public class HiTrackItemModelConfiguration: BindableBase, IListViewItemModel, IDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Used only by the indexer, once the password pair is non-blank and matching, to check
        /// complexity.
        /// </summary>
        private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
        /// <summary>
        /// Turns the message key returned by the complexity check into display text. When this is
        /// null, the pair's errors are set to null.
        /// </summary>
        private readonly IProvideMessageIdInformationService _messageInformationProvider;
        /// <summary>
        /// True while the indexer rewrites ValidationError values, so that OnPropertyChanged relays
        /// nothing during that time.
        /// </summary>
        private bool _isValidating;

        #endregion

        #region Properties

        [NotNull]
        public StateDataType<bool> IsImportActive
        {
            get { return GetProperty(() => IsImportActive); }
            set
            {
                // Detach from the outgoing wrapper before replacing it, so the old instance stops
                // driving this model's notifications. Every wrapped property below follows the
                // same detach, store, attach order. Assigning null leaves no subscription.
                if (IsImportActive is not null)
                    IsImportActive.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => IsImportActive, value);

                if (IsImportActive is not null)
                    IsImportActive.PropertyChanged += OnPropertyChanged;

                // Listeners bound to PickListSelection are notified as well whenever the import
                // switch wrapper is replaced.
                RaisePropertyChanged(nameof(PickListSelection));
                // The new wrapper may carry a different change state, so IsChanged is raised after
                // every replacement.
                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        [NotNull]
        public StateDataType<IEnumerable<BindableCheckListObject<int>>> PickListSelection
        {
            get { return GetProperty(() => PickListSelection); }
            set
            {
                if (PickListSelection is not null)
                    PickListSelection.PropertyChanged -= OnPropertyChanged;

                // The check items of the old list are detached too, so items that are dropped stop
                // raising IsChecked changes here.
                foreach (var item in PickListSelection?.Value ?? [])
                {
                    if (item is not null)
                        item.PropertyChanged -= OnCheckListPropertyChanged;
                }

                // Incoming items are copied through the BindableCheckListObject copy constructor,
                // with null entries skipped. The stored wrapper is built from the incoming Value
                // together with the copied list. A null value, or a null Value, stores null.
                StateDataType<IEnumerable<BindableCheckListObject<int>>>? valueWrapper = null;
                if (value?.Value is not null)
                {
                    var list = value.Value.Where(p => p is not null).Select(p => new BindableCheckListObject<int>(p)).ToList();
                    valueWrapper = new(value.Value, list);
                }

                SetProperty(() => PickListSelection, valueWrapper);

                if (PickListSelection is not null)
                    PickListSelection.PropertyChanged += OnPropertyChanged;

                // Attach to the items held by the stored wrapper, not the incoming ones, so that
                // toggling a checkbox in the UI reaches OnCheckListPropertyChanged.
                foreach (var item in PickListSelection?.Value ?? [])
                {
                    if (item is not null)
                        item.PropertyChanged += OnCheckListPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// True when at least one check item reports IsChanged. A null list or a null item counts
        /// as unchanged.
        /// </summary>
        public bool IsPickListImportListChanged
        {
            get
            {
                var collection = PickListSelection?.Value;
                // Any stops at the first changed item, and the outer null check turns a missing
                // list into false.
                return (collection?.Any(p => p?.IsChanged ?? false) ?? false);
            }
        }
        /// <summary>
        /// Import directory path. The indexer flags it when import is active and the path is null
        /// or empty.
        /// </summary>
        public StateDataType<string> ImportFolder
        {
            get { return GetProperty(() => ImportFolder); }
            set
            {
                if (ImportFolder is not null) 
                    ImportFolder.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => ImportFolder, value);

                if (ImportFolder is not null) 
                    ImportFolder.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<Guid?> Site
        {
            get { return GetProperty(() => Site); }
            set
            {
                if (Site is not null)
                    Site.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Site, value);

                if (Site is not null)
                    Site.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<Guid?> Profile
        {
            get { return GetProperty(() => Profile); }
            set
            {
                if (Profile is not null)
                    Profile.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Profile, value);

                if (Profile is not null)
                    Profile.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        /// <summary>
        /// Password and Verification form a pair that the indexer always validates together, giving
        /// both the same error text.
        /// </summary>
        public StateDataType<string> Password
        {
            get { return GetProperty(() => Password); }
            set
            {
                if (Password is not null)
                    Password.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Password, value);

                if (Password is not null)
                    Password.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> Verification
        {
            get { return GetProperty(() => Verification); }
            set
            {
                if (Verification is not null)
                    Verification.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => Verification, value);

                if (Verification is not null)
                    Verification.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<bool> IsExportActive
        {
            get { return GetProperty(() => IsExportActive); }
            set
            {
                if (IsExportActive is not null)
                    IsExportActive.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => IsExportActive, value);

                if (IsExportActive is not null)
                    IsExportActive.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        /// <summary>
        /// Export selection value. The indexer clears its error but never sets one.
        /// </summary>
        public StateDataType<int> ExportData
        {
            get { return GetProperty(() => ExportData); }
            set
            {
                if (ExportData is not null)
                    ExportData.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => ExportData, value);

                if (ExportData is not null)
                    ExportData.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        public StateDataType<string> ExportFolder
        {
            get { return GetProperty(() => ExportFolder); }
            set
            {
                if (ExportFolder is not null) 
                    ExportFolder.PropertyChanged -= OnPropertyChanged;

                SetProperty(() => ExportFolder, value);

                if (ExportFolder is not null) 
                    ExportFolder.PropertyChanged += OnPropertyChanged;

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        #endregion
        
        #region Constructors

        public HiTrackItemModelConfiguration([NotNull] HiTrackConfigurationSetting configData,
            [NotNull] List<BindableCheckListObject<int>> pickList,
            [NotNull] IValidatePasswordComplexityService passwordComplexityValidationService,
            [NotNull] IProvideMessageIdInformationService messageInformationProvider)
        {
            // The services are stored before any property is assigned, so they are present by the
            // time the setters start raising notifications.
            _passwordComplexityValidationService = passwordComplexityValidationService;
            _messageInformationProvider = messageInformationProvider;

            IsImportActive = configData.IsImport;
            ImportFolder = configData.ImportDirectory;
            Site = configData.DefaultSiteId;
            Profile = configData.DefaultProfileId;
            // Verification starts from the same stored password, so an unedited pair passes the
            // match check.
            Password = configData.DefaultPassword;
            Verification = configData.DefaultPassword;
            IsExportActive = configData.IsExport;
            ExportData = configData.ExportSelection;
            ExportFolder = configData.ExportDirectory;

            // Each check item's state comes from the configured bit mask. For example, with
            // PickListImportSelection 5 (binary 101), an item with Value 4 gives 5 & 4 = 4, which
            // is checked, while Value 2 gives 0, which is unchecked. Null entries in pickList are
            // dropped.
            PickListSelection = pickList.Where(pl => pl is not null).Select(pl =>
            {
                var content = pl.Name;
                var id = pl.Value;
                var isSet = (configData.PickListImportSelection & pl.Value) != 0;
                return new BindableCheckListObject<int>(content, id, isSet);
            }).ToList();
        }
        #endregion

        #region IModelEditable Members

        /// <summary>
        /// ORs the change flags of all wrappers and the pick-list items. A null wrapper counts as
        /// unchanged, and evaluation stops at the first true.
        /// </summary>
        public virtual bool IsChanged
        {
            get
            {
                return (IsImportActive?.IsChanged ?? false)
                       || IsPickListImportListChanged
                       || (Site?.IsChanged ?? false)
                       || (Profile?.IsChanged ?? false)
                       || (Password?.IsChanged ?? false)
                       || (Verification?.IsChanged ?? false)
                       || (ImportFolder?.IsChanged ?? false)
                       || (IsExportActive?.IsChanged ?? false)
                       || (ExportData?.IsChanged ?? false)
                       || (ExportFolder?.IsChanged ?? false);
            }
        }

        public bool IsNew
        {
            get { return GetProperty(() => IsNew); }
            set { SetProperty(() => IsNew, value); }
        }

        /// <summary>
        /// Commits each wrapper and each check item's IsChecked, then marks the item as no longer
        /// new.
        /// </summary>
        public virtual void Commit()
        {
            IsImportActive?.Commit();
            ImportFolder?.Commit();
            Site?.Commit();
            Profile?.Commit();
            Password?.Commit();
            Verification?.Commit();
            // Check items are committed one by one, because the list wrapper alone does not cover
            // their IsChecked state here.
            foreach (var item in PickListSelection?.Value ?? [])
            {
                item?.IsChecked?.Commit();
            }
            IsExportActive?.Commit();
            ExportData?.Commit();
            ExportFolder?.Commit();
            IsNew = false;
        }

        /// <summary>
        /// Reverts every wrapper and each check item's IsChecked. IsNew is left as it is.
        /// </summary>
        public void Revert()
        {
            // The list wrapper is reverted before the loop, so the loop walks whatever items that
            // wrapper holds after its own revert.
            PickListSelection?.Revert();
            IsImportActive?.Revert();
            ImportFolder?.Revert();
            Site?.Revert();
            Profile?.Revert();
            Password?.Revert();
            Verification?.Revert();
            foreach (var item in PickListSelection?.Value ?? [])
            {
                item?.IsChecked?.Revert();
            }
            IsExportActive?.Revert();
            ExportData?.Revert();
            ExportFolder?.Revert();
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Joins every non-empty wrapper error in a fixed order, one per line, and returns an empty
        /// string when there are none. Pick-list items add nothing.
        /// </summary>
        public string Error
        {
            get
            {
                var result = new StringBuilder();
                if (IsImportActive?.ValidationError?.Length > 0)
                    result.AppendLine(IsImportActive?.ValidationError);
                if (Site?.ValidationError?.Length > 0)
                    result.AppendLine(Site?.ValidationError);
                if (Profile?.ValidationError?.Length > 0)
                    result.AppendLine(Profile?.ValidationError);
                if (Password?.ValidationError?.Length > 0)
                    result.AppendLine(Password?.ValidationError);
                if (Verification?.ValidationError?.Length > 0)
                    result.AppendLine(Verification?.ValidationError);
                if (ImportFolder?.ValidationError?.Length > 0)
                    result.AppendLine(ImportFolder?.ValidationError);
                if (IsExportActive?.ValidationError?.Length > 0)
                    result.AppendLine(IsExportActive?.ValidationError);
                if (ExportData?.ValidationError?.Length > 0)
                    result.AppendLine(ExportData?.ValidationError);
                if (ExportFolder?.ValidationError?.Length > 0)
                    result.AppendLine(ExportFolder?.ValidationError);
                return result.ToString();
            }
        }

        /// <summary>
        /// Validation writes into each wrapper's ValidationError and always returns null, so bound
        /// fields show their own wrapper's error while Error gives the combined text. A change to a
        /// switch column re-checks all fields in its group, while any other column re-checks only
        /// itself.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                _isValidating = true;
                // This Site check runs whatever the import state, and it tests only Guid.Empty.
                // When import is inactive, the else branch below clears the result again.
                if (columnName == nameof(Site) && Site is not null)
                {
                    Site.ValidationError = null;
                    if (Site.Value == Guid.Empty)
                        Site.ValidationError = StringResources.Config_DefaultSite_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                }
                var importChanged = columnName == nameof(IsImportActive);
                if (IsImportActive?.Value ?? false)
                {
                    // Here a null Site also fails. For example, with column "Site", import active
                    // and Site.Value null, the first check passes because null is not Guid.Empty,
                    // and this one then sets the error.
                    if (importChanged || columnName == nameof(Site))
                    {
                        if (Site is not null)
                        {
                            Site.ValidationError = null;
                            if(Site.Value == Guid.Empty || Site.Value is null)
                                Site.ValidationError = StringResources.Config_DefaultSite_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;                
                        }
                    }
                    if (importChanged || columnName == nameof(Profile))
                    {
                        if (Profile is not null)
                        {
                            Profile.ValidationError = null;
                            if (Profile.Value == Guid.Empty || Profile.Value is null)
                                Profile.ValidationError = StringResources.Config_DefaultUserProfile_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                        }
                    }
                    // When Verification is non-null, this result is replaced by the combined pair
                    // check below.
                    if (importChanged || columnName == nameof(Password))
                    {
                        if (Password is not null)
                        {
                            Password.ValidationError = null;
                            if (string.IsNullOrEmpty(Password.Value))
                                Password.ValidationError = StringResources.Config_DefaultUserPassword_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                        }
                    }
                    if (importChanged || columnName == nameof(ImportFolder))
                    {
                        if (ImportFolder is not null)
                        {
                            ImportFolder.ValidationError = null;
                            if (string.IsNullOrEmpty(ImportFolder.Value))
                                ImportFolder.ValidationError = StringResources.Config_DefaultImportFolder_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                        }
                    }


                    // The stricter whitespace test runs after the empty test above. For example, a
                    // Password of "  " passes that test but fails here, and the error is set on
                    // both fields.
                    if ((importChanged || columnName == nameof(Password) || columnName == nameof(Verification))
                        && Password is not null && Verification is not null)
                    {
                        Password.ValidationError = null;
                        Verification.ValidationError = null;

                        if (string.IsNullOrWhiteSpace(Password.Value))
                        {
                            Password.ValidationError = StringResources.Config_DefaultPassword_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                            Verification.ValidationError = StringResources.Config_DefaultPassword_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                        }
                        else if (string.CompareOrdinal(Password.Value, Verification.Value) != 0)
                        {
                            Password.ValidationError = UserInterface.Resources.StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
                            Verification.ValidationError = UserInterface.Resources.StringResources.Settings_Validation_PasswordConfirmDonotmatch_Text;
                        }
                        else if (Password.IsChanged || Verification.IsChanged)
                        {
                            var (isSatisfied, messageKey) = _passwordComplexityValidationService.IsPasswordComplexitySatisfied(Password.Value);
                            if (!isSatisfied)
                            {
                                // If the provider is null, messageText is null and the pair ends
                                // up with no error even though the check failed.
                                var messageText = _messageInformationProvider?.GetMessageTextOrDefault(messageKey);
                                Password.ValidationError = messageText;
                                Verification.ValidationError = messageText;
                            }
                        }
                    }
                }
                else
                {
                    // With import switched off, all import field errors are cleared, so an
                    // inactive section never blocks saving.
                    if(Site is not null)
                        Site.ValidationError = null;
                    if (Profile is not null)
                        Profile.ValidationError = null;
                    if (Password is not null)
                        Password.ValidationError = null;
                    if (Verification is not null)
                        Verification.ValidationError = null;
                    if (ImportFolder is not null)
                        ImportFolder.ValidationError = null;
                }

                var exportChanged = columnName == nameof(IsExportActive);
                // The wrapper is used directly as a condition here, which relies on
                // StateDataType<bool> converting to bool. The export block, unlike the import one,
                // does not check its wrappers for null.
                if (IsExportActive)
                {
                    if (exportChanged || columnName == nameof(ExportData))
                    {
                        ExportData.ValidationError = null;
                    }
                    if (exportChanged || columnName == nameof(ExportFolder))
                    {
                        ExportFolder.ValidationError = null;
                        // The export folder has the same rule as the import folder: a null or
                        // empty path is flagged, but only while export is active.
                        if (string.IsNullOrEmpty(ExportFolder.Value))
                            ExportFolder.ValidationError = StringResources.Config_ExportFolder_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                    }
                }
                else
                {
                    ExportData.ValidationError = null;
                    ExportFolder.ValidationError = null;
                }

                // The flag is reset only on this normal path.
                _isValidating = false;
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Maps the sending wrapper back to the property that holds it, comparing references, and
        /// raises that property's name so bindings refresh. The PickListSelection wrapper matches
        /// no branch, so for it only IsChanged is raised.
        /// </summary>
        private void OnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Skipped while the indexer runs, so that rewriting ValidationError values produces no
            // relayed notifications.
            if (_isValidating)
                return;
            if (sender == IsImportActive) RaisePropertyChanged(nameof(IsImportActive));
            else if (sender == Site) RaisePropertyChanged(nameof(Site));
            else if (sender == Profile) RaisePropertyChanged(nameof(Profile));
            else if (sender == Password) RaisePropertyChanged(nameof(Password));
            else if (sender == Verification) RaisePropertyChanged(nameof(Verification));
            else if (sender == ImportFolder) RaisePropertyChanged(nameof(ImportFolder));
            else if (sender == IsExportActive) RaisePropertyChanged(nameof(IsExportActive));
            else if (sender == ExportData) RaisePropertyChanged(nameof(ExportData));
            else if (sender == ExportFolder) RaisePropertyChanged(nameof(ExportFolder));
            RaisePropertyChanged(nameof(IsChanged));
        }

        /// <summary>
        /// Only IsChecked changes are relayed. Other property changes on a check item are ignored.
        /// </summary>
        private void OnCheckListPropertyChanged(object? sender, PropertyChangedEventArgs? e)
        {
            if (e?.PropertyName == nameof(BindableCheckListObject<int>.IsChecked))
            {
                RaisePropertyChanged(nameof(IsPickListImportListChanged));
                RaisePropertyChanged(nameof(IsChanged));
            }
        }
    }
}
