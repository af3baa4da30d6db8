/*
 * Wraps one Audble export configuration setting as an editable list item. The constructor turns
 * the setting's export selection and export directory into change-tracking StateDataType fields.
 * Each field's PropertyChanged is relayed as a change of the matching property and of IsChanged.
 * Commit and Revert pass through to every non-null field, and Commit also clears IsNew. The
 * IDataErrorInfo indexer stores its messages on the fields themselves, and Error joins whatever
 * messages the fields currently hold.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;
using QuareVel.DataExchange.Audble.Contracts.Model;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration;

internal class AudbleItemModelConfiguration : BindableBase, IListViewItemModel, IDataErrorInfo
{
    /// <summary>
    /// True only while the indexer runs, so OnPropertyChanged ignores notifications raised when
    /// ValidationError is cleared or set there.
    /// </summary>
    private bool _isValidating;

    #region Public Properties

    /// <summary>
    /// The setter detaches from the old instance before storing the new one, so a replaced field
    /// stops relaying its changes here. Assigning the same instance again unsubscribes and
    /// resubscribes, which leaves exactly one handler.
    /// </summary>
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

    /// <summary>
    /// Null fields count as unchanged, so an item built from a null setting reports false.
    /// </summary>
    public virtual bool IsChanged => (ExportData?.IsChanged ?? false) || (ExportFolder?.IsChanged ?? false);

    public bool IsNew
    {
        get => GetProperty(() => IsNew);
        set => SetProperty(() => IsNew, value);
    }
    #endregion

    #region Constructors
    public AudbleItemModelConfiguration(AudbleExportConfigurationSetting configData)
    {
        var exportSelection = (int?)configData?.ExportSelection;
        // If configData is null, the cast yields a null int?, and ExportData stays null instead of
        // holding a zero selection.
        ExportData = exportSelection.HasValue ? (StateDataType<int>)exportSelection.Value : null;
        ExportFolder = configData?.ExportDirectory;
    }
    #endregion

    #region Implementation
    public virtual void Commit()
    {
        ExportData?.Commit();
        ExportFolder?.Commit();

        IsNew = false;
    }

    public void Revert()
    {
        ExportData?.Revert();
        ExportFolder?.Revert();
    }
    #endregion

    #region IDataErrorInfo

    public string Error
    {
        get
        {
            var error = new System.Text.StringBuilder();
            if (ExportData?.ValidationError?.Length > 0)
                error.AppendLine(ExportData?.ValidationError);

            if (ExportFolder?.ValidationError?.Length > 0)
                error.AppendLine(ExportFolder?.ValidationError);

            return error.ToString();
        }
    }

    /// <summary>
    /// Always returns null; the result is written to ExportFolder.ValidationError and read back
    /// through Error. Any other column name, or a null ExportFolder, leaves the stored errors
    /// untouched.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            _isValidating = true;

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

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (_isValidating) { return; }

        if (sender == ExportData)
        {
            RaisePropertyChanged(nameof(ExportData));
        }
        else if (sender == ExportFolder)
        {
            RaisePropertyChanged(nameof(ExportFolder));
        }

        RaisePropertyChanged(nameof(IsChanged));
    }
}
