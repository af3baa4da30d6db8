/*
 * Wraps one BavariaSolronor export configuration setting as an editable list item with six
 * change-tracking StateDataType fields: the clinic number, two day periods, the export selection,
 * the export directory and the export file attributes. Every field setter moves the
 * PropertyChanged subscription to the new instance, so OnPropertyChanged can relay a field's
 * changes as a change of that property and of IsChanged. Commit and Revert pass through to every
 * non-null field, and Commit also clears IsNew. The IDataErrorInfo indexer checks the clinic
 * number and the export folder and stores its messages on those fields, and Error joins the stored
 * messages.
 */
using System;
using DevExpress.Mvvm;
using System.ComponentModel;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration;

public class BavariaSolronorItemModelConfiguration : BindableBase, IListViewItemModel, IDataErrorInfo
{
    /// <summary>
    /// Set only while the indexer body runs, so OnPropertyChanged does not relay the notifications
    /// raised when ValidationError is cleared or assigned.
    /// </summary>
    private bool _isValidating;

    #region Public Properties
    /// <summary>
    /// Like every field setter here, it unsubscribes from the instance being replaced before
    /// storing the new one and then subscribes to the new one. Only the current field relays
    /// changes, and a null value leaves nothing subscribed.
    /// </summary>
    public StateDataType<string> ClinicNumber
    {
        get => GetProperty(() => ClinicNumber);
        set
        {
            if (ClinicNumber != null)
            {
                ClinicNumber.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => ClinicNumber, value);

            if (ClinicNumber != null)
            {
                ClinicNumber.PropertyChanged += OnPropertyChanged;
            }
            // IsChanged depends on this field, so it is raised after any replacement, including
            // one to null.
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<int> ScreeningAttemptPeriodDays
    {
        get => GetProperty(() => ScreeningAttemptPeriodDays);
        set
        {
            if (ScreeningAttemptPeriodDays != null)
            {
                ScreeningAttemptPeriodDays.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => ScreeningAttemptPeriodDays, value);

            if (ScreeningAttemptPeriodDays != null)
            {
                ScreeningAttemptPeriodDays.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<int> ScreeningMissedPeriodDays
    {
        get => GetProperty(() => ScreeningMissedPeriodDays);
        set
        {
            if (ScreeningMissedPeriodDays != null)
            {
                ScreeningMissedPeriodDays.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => ScreeningMissedPeriodDays, value);

            if (ScreeningMissedPeriodDays != null)
            {
                ScreeningMissedPeriodDays.PropertyChanged += OnPropertyChanged;
            }
            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<int> ExportData
    {
        get => GetProperty(() => ExportData);
        set
        {
            if (ExportData != null)
            {
                ExportData.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => ExportData, value);

            if (ExportData != null)
            {
                ExportData.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Gets/sets the property <see cref="StateDataType{String}"/> value for <see cref="ExportFolder"/>.
    /// </summary>
    public StateDataType<string> ExportFolder
    {
        get => GetProperty(() => ExportFolder);
        set
        {
            if (ExportFolder != null)
            {
                ExportFolder.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => ExportFolder, value);

            if (ExportFolder != null)
            {
                ExportFolder.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<int> ExportFileAttribute
    {
        get => GetProperty(() => ExportFileAttribute);
        set
        {
            if (ExportFileAttribute != null)
            {
                ExportFileAttribute.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => ExportFileAttribute, value);

            if (ExportFileAttribute != null)
            {
                ExportFileAttribute.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// True when any non-null field reports a change; a null field counts as unchanged.
    /// </summary>
    public virtual bool IsChanged => (ClinicNumber?.IsChanged ?? false) || (ScreeningAttemptPeriodDays?.IsChanged ?? false) || (ScreeningMissedPeriodDays?.IsChanged ?? false) || (ExportData?.IsChanged ?? false) || (ExportFolder?.IsChanged ?? false) || (ExportFileAttribute?.IsChanged ?? false);

    public bool IsNew
    {
        get => GetProperty(() => IsNew);
        set => SetProperty(() => IsNew, value);
    }
    #endregion

    #region Constructors
    public BavariaSolronorItemModelConfiguration(BavariaSolronorExportConfigurationSetting configData)
    {
        ClinicNumber = configData?.ClinicNumber;
        // The defaults apply whenever the left side is null, including when configData is null. In
        // that case the attempt period becomes 3 days and the missed period 10 days.
        ScreeningAttemptPeriodDays = configData?.ScreeningAttemptSignificanceDays ?? 3;
        ScreeningMissedPeriodDays = configData?.ScreeningMissedPeriodInDays ?? 10;
        // Casting to int? makes a null configData give a null field instead of a zero value.
        // Otherwise a selection whose underlying value is 2 becomes a StateDataType<int> holding
        // 2.
        var exportSelection = (int?)configData?.ExportSelection;
        ExportData = exportSelection.HasValue ? (StateDataType<int>)exportSelection.Value : null;
        ExportFolder = configData?.ExportDirectory;
        var exportFileAttributes = (int?)configData?.ExportFileAttributes;
        ExportFileAttribute = exportFileAttributes.HasValue ? (StateDataType<int>)exportFileAttributes.Value : null;
    }
    #endregion

    #region Implementation
    /// <summary>
    /// Fields are committed in declaration order. IsNew is cleared only here, so Revert leaves a
    /// new item still flagged as new.
    /// </summary>
    public virtual void Commit()
    {
        ClinicNumber?.Commit();
        ScreeningAttemptPeriodDays?.Commit();
        ScreeningMissedPeriodDays?.Commit();
        ExportData?.Commit();
        ExportFolder?.Commit();
        ExportFileAttribute?.Commit();

        IsNew = false;
    }

    public void Revert()
    {
        ClinicNumber?.Revert();
        ScreeningAttemptPeriodDays?.Revert();
        ScreeningMissedPeriodDays?.Revert();
        ExportData?.Revert();
        ExportFolder?.Revert();
        ExportFileAttribute?.Revert();
    }
    #endregion

    #region IDataErrorInfo

    /// <summary>
    /// Collects only the ClinicNumber, ExportData and ExportFolder messages, one per line; when
    /// none is set, the result is an empty string.
    /// </summary>
    public string Error
    {
        get
        {
            var error = new System.Text.StringBuilder();
            if (ClinicNumber?.ValidationError?.Length > 0)
                error.AppendLine(ClinicNumber?.ValidationError);

            if (ExportData?.ValidationError?.Length > 0)
                error.AppendLine(ExportData?.ValidationError);

            if (ExportFolder?.ValidationError?.Length > 0)
                error.AppendLine(ExportFolder?.ValidationError);

            return error.ToString();
        }
    }

    /// <summary>
    /// Always returns null; results are kept in the fields' ValidationError and surfaced through
    /// Error. Each check resets the field's ValidationError first, so a corrected value loses its
    /// old message. A null or empty value gets the field label followed by the shared invalid-field
    /// text.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            _isValidating = true;

            if (columnName == nameof(ClinicNumber) && ClinicNumber != null)
            {
                ClinicNumber.ValidationError = null;
                if (String.IsNullOrEmpty(ClinicNumber.Value))
                {
                    ClinicNumber.ValidationError = StringResources.Config_BavariaSolronorClinicNumber_LayoutItem_Label + " " + ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                }
            }

            if (columnName == nameof(ExportFolder) && ExportFolder != null)
            {
                ExportFolder.ValidationError = null;
                if (String.IsNullOrEmpty(ExportFolder.Value))
                {
                    ExportFolder.ValidationError = StringResources.Config_ExportFolder_LayoutItem_Label + " " + ANNA.UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                }
            }

            _isValidating = false;

            return null;
        }
    }

    #endregion

    /// <summary>
    /// A field's notification is re-raised under that field's property name and then as IsChanged,
    /// so views bound to either refresh. A sender that matches no field still raises IsChanged,
    /// unless validation is in progress.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (_isValidating) { return; }

        if (sender == ClinicNumber)
        {
            RaisePropertyChanged(nameof(ClinicNumber));
        }
        if (sender == ScreeningAttemptPeriodDays)
        {
            RaisePropertyChanged(nameof(ScreeningAttemptPeriodDays));
        }
        if (sender == ScreeningMissedPeriodDays)
        {
            RaisePropertyChanged(nameof(ScreeningMissedPeriodDays));
        }
        if (sender == ExportData)
        {
            RaisePropertyChanged(nameof(ExportData));
        }
        else if (sender == ExportFolder)
        {
            RaisePropertyChanged(nameof(ExportFolder));
        }
        if (sender == ExportFileAttribute)
        {
            RaisePropertyChanged(nameof(ExportFileAttribute));
        }

        RaisePropertyChanged(nameof(IsChanged));
    }
}
