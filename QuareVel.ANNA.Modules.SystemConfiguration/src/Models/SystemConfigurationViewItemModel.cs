/*
 * Holds one editable record of system settings, with each setting wrapped in a StateDataType that
 * carries its own change flag and validation message. Each setter moves the PropertyChanged
 * subscription from the old wrapper to the new one, so edits inside a wrapper reach
 * OnPropertyChanged, which re-raises the matching property name and IsChanged for bound views.
 * Commit and Revert forward to all eight wrappers. Validation runs through IDataErrorInfo: the
 * indexer writes messages onto the wrappers, and Error collects them.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ANNA.UserInterface.Resources;

namespace QuareVel.ANNA.Modules.SystemConfiguration.Models;

public class SystemConfigurationViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
    /// <summary>
    /// Set while the indexer writes ValidationError on wrappers, so OnPropertyChanged drops any
    /// notifications raised during those writes instead of re-raising them to the view.
    /// </summary>
    private bool _isValidating;

    /// <summary>
    /// Assigning through the setters, not the backing store, is what subscribes OnPropertyChanged
    /// to each new wrapper; the wrappers are built with null, false or default(DateTime).
    /// </summary>
    public SystemConfigurationViewItemModel()
    {
        SystemLanguage = new StateDataType<BindableNameValueObject<string, string>>(null);
        IsConfirmSave = new StateDataType<BindableNameValueObject<string, bool>>(null);
        IsConfirmDelete = new StateDataType<BindableNameValueObject<string, bool>>(null);
        IsWarnModify = new StateDataType<BindableNameValueObject<string, bool>>(null);
        IsBackupActive = new StateDataType<bool>(false);
        BackupFolder = new StateDataType<string>(null);
        ConfirmStartBackup = new StateDataType<BindableNameValueObject<string, bool>>(null);
        Modified = new StateDataType<DateTime>(default(DateTime));
    }

    public StateDataType<BindableNameValueObject<string, string>> SystemLanguage
    {
        get => GetProperty(() => SystemLanguage);
        // The old wrapper is unsubscribed before SetProperty, while the getter still returns it,
        // and the new one is subscribed afterwards; in the reverse order the old wrapper would
        // keep calling into this model and the new one would stay silent. IsChanged is raised
        // because it is computed from the wrappers and has no storage of its own.
        set
        {
            if (SystemLanguage != null)
            {
                SystemLanguage.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => SystemLanguage, value);

            if (SystemLanguage != null)
            {
                SystemLanguage.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, bool>> IsConfirmSave
    {
        get => GetProperty(() => IsConfirmSave);
        set
        {
            if (IsConfirmSave != null)
            {
                IsConfirmSave.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => IsConfirmSave, value);

            if (IsConfirmSave != null)
            {
                IsConfirmSave.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, bool>> IsConfirmDelete
    {
        get => GetProperty(() => IsConfirmDelete);
        set
        {
            if (IsConfirmDelete != null)
            {
                IsConfirmDelete.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => IsConfirmDelete, value);

            if (IsConfirmDelete != null)
            {
                IsConfirmDelete.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, bool>> IsWarnModify
    {
        get => GetProperty(() => IsWarnModify);
        set
        {
            if (IsWarnModify != null)
            {
                IsWarnModify.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => IsWarnModify, value);

            if (IsWarnModify != null)
            {
                IsWarnModify.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<bool> IsBackupActive
    {
        get => GetProperty(() => IsBackupActive);
        set
        {
            if (IsBackupActive != null)
            {
                IsBackupActive.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => IsBackupActive, value);

            if (IsBackupActive != null)
            {
                IsBackupActive.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<string> BackupFolder
    {
        get => GetProperty(() => BackupFolder);
        set
        {
            if (BackupFolder != null)
            {
                BackupFolder.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => BackupFolder, value);

            if (BackupFolder != null)
            {
                BackupFolder.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, bool>> ConfirmStartBackup
    {
        get => GetProperty(() => ConfirmStartBackup);
        set
        {
            if (ConfirmStartBackup != null)
            {
                ConfirmStartBackup.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => ConfirmStartBackup, value);

            if (ConfirmStartBackup != null)
            {
                ConfirmStartBackup.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<DateTime> Modified
    {
        get => GetProperty(() => Modified);
        // Modified is subscribed like the others, but OnPropertyChanged has no branch for it and
        // IsChanged does not read it, so its changes only re-raise IsChanged without changing that
        // value.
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
    /// True when any of the seven settings wrappers reports a change. A null wrapper counts as
    /// unchanged, and Modified is left out, so updating only Modified keeps this false.
    /// </summary>
    public bool IsChanged => (SystemLanguage?.IsChanged ?? false) || (IsConfirmSave?.IsChanged ?? false) || (IsConfirmDelete?.IsChanged ?? false)
        || (IsWarnModify?.IsChanged ?? false) || (IsBackupActive?.IsChanged ?? false) || (BackupFolder?.IsChanged ?? false) || (ConfirmStartBackup?.IsChanged ?? false);

    public bool IsNew
    {
        get => GetProperty(() => IsNew);
        set => SetProperty(() => IsNew, value);
    }

    /// <summary>
    /// The null-forgiving operators assume every wrapper is set; a null one throws partway through,
    /// after the earlier wrappers have already committed. IsNew is cleared only after all eight
    /// commit.
    /// </summary>
    public void Commit()
    {
        SystemLanguage!.Commit();
        IsConfirmSave!.Commit();
        IsConfirmDelete!.Commit();
        IsWarnModify!.Commit();
        IsBackupActive!.Commit();
        BackupFolder!.Commit();
        ConfirmStartBackup!.Commit();
        Modified!.Commit();
        IsNew = false;
    }

    /// <summary>
    /// Undoes pending edits in all eight wrappers but leaves IsNew as it is.
    /// </summary>
    public void Revert()
    {
        SystemLanguage!.Revert();
        IsConfirmSave!.Revert();
        IsConfirmDelete!.Revert();
        IsWarnModify!.Revert();
        IsBackupActive!.Revert();
        BackupFolder!.Revert();
        ConfirmStartBackup!.Revert();
        Modified!.Revert();
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Skips re-raising while the indexer is setting validation messages.
        if (_isValidating)
        {
            return;
        }

        if (sender == SystemLanguage)
        {
            RaisePropertyChanged(nameof(SystemLanguage));
        }

        if (sender == IsConfirmSave)
        {
            RaisePropertyChanged(nameof(IsConfirmSave));
        }

        if (sender == IsConfirmDelete)
        {
            RaisePropertyChanged(nameof(IsConfirmDelete));
        }
        
        if (sender == IsWarnModify)
        {
            RaisePropertyChanged(nameof(IsWarnModify));
        }

        // Turning backup on makes BackupFolder required. BackupFolder and ConfirmStartBackup are
        // re-raised so bound views re-query the indexer. Example: IsBackupActive becomes true
        // while BackupFolder is empty; IsRequired becomes true, the BackupFolder notification
        // makes the view ask this["BackupFolder"], and that stores a message on the folder
        // wrapper.
        if (sender == IsBackupActive)
        {
            BackupFolder.IsRequired = IsBackupActive?.Value ?? false;
            RaisePropertyChanged(nameof(BackupFolder));
            RaisePropertyChanged(nameof(ConfirmStartBackup));
            RaisePropertyChanged(nameof(IsBackupActive));
        }
        
        if (sender == BackupFolder)
        {
            RaisePropertyChanged(nameof(BackupFolder));
        }

        if (sender == ConfirmStartBackup)
        {
            RaisePropertyChanged(nameof(ConfirmStartBackup));
        }

        // Raised for every sender, including Modified, because any wrapper edit may change the
        // combined change state.
        RaisePropertyChanged(nameof(IsChanged));
    }
    
    /// <summary>
    /// Joins the stored messages of SystemLanguage and BackupFolder, one per line. It returns an
    /// empty string when neither has a message, and it reflects only what the indexer last wrote.
    /// </summary>
    public string Error
    {
        get
        {
            var errors = new System.Text.StringBuilder();

            if (SystemLanguage?.ValidationError?.Length > 0) errors.AppendLine(SystemLanguage?.ValidationError);
            if (BackupFolder?.ValidationError?.Length > 0) errors.AppendLine(BackupFolder?.ValidationError);
            
            return errors.ToString();
        }
    }
    
    /// <summary>
    /// Always returns null, so a binding gets no error text from the return value. Messages are
    /// stored on the wrappers' ValidationError instead and surface through Error. Only
    /// SystemLanguage and BackupFolder are checked; any other name just sets and clears the flag.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            _isValidating = true;

            if (columnName == nameof(SystemLanguage) && SystemLanguage != null)
            {
                // The message is cleared first so that a value that is now valid drops its earlier
                // message.
                SystemLanguage.ValidationError = null;
                if (string.IsNullOrEmpty(SystemLanguage.Value?.Value))
                {
                    // Example: if SystemLanguage holds a pair whose Value is "" or null, the
                    // message becomes "SystemLanguage " followed by the resource text.
                    SystemLanguage.ValidationError = columnName + " " + StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                }
            }

            if (columnName == nameof(BackupFolder))
            {
                BackupFolder.ValidationError = null;
                // The folder is checked only while backup is active. A whitespace-only path such
                // as "  " fails here, unlike the language check, which accepts whitespace.
                if (IsBackupActive?.Value ?? false)
                {
                    if (string.IsNullOrWhiteSpace(BackupFolder?.Value))
                    {
                        BackupFolder.ValidationError = columnName + " " + StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                    }
                }
            }

            // Cleared before returning so that later wrapper notifications are re-raised again.
            _isValidating = false;
            return null;
        }
    }
}
