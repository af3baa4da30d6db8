/*
 * Holds one ABR measurement preset as an editable list row, with each editable field wrapped in a
 * StateDataType that records its own change state. The constructor picks each field's entry from
 * the option lists by matching the preset's stored values, and the setters hook every wrapper's
 * PropertyChanged into OnPropertyChanged. OnPropertyChanged re-raises the owning property and
 * IsChanged, which is true while any wrapper reports a change. Commit and Revert pass through to
 * every non-null wrapper. The indexer from IDataErrorInfo checks only Name and writes its message
 * into Name.ValidationError, which Error then collects.
 */
using System.ComponentModel;
using System.Text;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DeviceManagement.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Abr;

namespace QuareVel.ANNA.Modules.DeviceManagement.Models.Abr;

public class AbrListViewItemModel
    : BindableBase,
        IListViewItemModel,
        IDataErrorInfo
{
    /// <summary>
    /// Set only while the indexer runs, so that OnPropertyChanged drops any notification raised as
    /// the indexer writes Name.ValidationError instead of feeding it back to bindings as a change.
    /// </summary>
    private bool _isValidating;

    public DeviceType DeviceType { get; }

    public Guid Id { get; }

    public DateTime Created { get; }

    public DateTime Modified { get; set; }

    public StateDataType<string>? Name
    {
        get => GetProperty(() => Name);
        // The handler is moved from the old wrapper to the new one, so a replaced wrapper stops
        // notifying this item. Assigning the same instance again unsubscribes and resubscribes it,
        // so it still has only one handler. IsChanged is raised by hand because it is computed
        // from the wrappers, not stored. The other wrapper setters below follow the same steps.
        set
        {
            if (Name != null)
            {
                Name.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => Name, value);

            if (Name != null)
            {
                Name.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<string>? Description
    {
        get => GetProperty(() => Description);
        set
        {
            if (Description != null)
            {
                Description.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => Description, value);

            if (Description != null)
            {
                Description.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, ushort>>? Category
    {
        get => GetProperty(() => Category);
        set
        {
            if (Category != null)
            {
                Category.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => Category, value);

            if (Category != null)
            {
                Category.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, ushort>>? Level
    {
        get => GetProperty(() => Level);
        set
        {
            if (Level != null)
            {
                Level.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => Level, value);

            if (Level != null)
            {
                Level.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, bool>>? AutoStart
    {
        get => GetProperty(() => AutoStart);
        set
        {
            if (AutoStart != null)
            {
                AutoStart.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => AutoStart, value);

            if (AutoStart != null)
            {
                AutoStart.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, NormAreaPatientType>>? AgeGroup
    {
        get => GetProperty(() => AgeGroup);
        set
        {
            if (AgeGroup != null)
            {
                AgeGroup.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => AgeGroup, value);

            if (AgeGroup != null)
            {
                AgeGroup.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>>?
        MainsFrequencyConfiguration
    {
        get => GetProperty(() => MainsFrequencyConfiguration);
        set
        {
            if (MainsFrequencyConfiguration != null)
            {
                MainsFrequencyConfiguration.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => MainsFrequencyConfiguration, value);

            if (MainsFrequencyConfiguration != null)
            {
                MainsFrequencyConfiguration.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, bool>>? StimulusDuringPause
    {
        get => GetProperty(() => StimulusDuringPause);
        set
        {
            if (StimulusDuringPause != null)
            {
                StimulusDuringPause.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => StimulusDuringPause, value);

            if (StimulusDuringPause != null)
            {
                StimulusDuringPause.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    public StateDataType<BindableNameValueObject<string, bool>>? Status
    {
        get => GetProperty(() => Status);
        set
        {
            if (Status != null)
            {
                Status.PropertyChanged -= OnPropertyChanged;
            }

            SetProperty(() => Status, value);

            if (Status != null)
            {
                Status.PropertyChanged += OnPropertyChanged;
            }

            RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// A null wrapper counts as unchanged, so fields never set, such as those skipped when the
    /// constructor gets no configuration setting, never make the row dirty.
    /// </summary>
    public bool IsChanged =>
        Name?.IsChanged == true
        || Description?.IsChanged == true
        || Category?.IsChanged == true
        || Level?.IsChanged == true
        || AutoStart?.IsChanged == true
        || AgeGroup?.IsChanged == true
        || MainsFrequencyConfiguration?.IsChanged == true
        || StimulusDuringPause?.IsChanged == true
        || Status?.IsChanged == true;

    public bool IsNew
    {
        get => GetProperty(() => IsNew);
        set => SetProperty(() => IsNew, value);
    }

    /// <summary>
    /// Each option list is searched for the entry whose Value equals the stored value. When nothing
    /// matches, FirstOrDefault yields null, and that is what the property gets.
    /// </summary>
    public AbrListViewItemModel(
        InstrumentMeasurementPreset preset,
        QScreenAbrPresetConfigurationSetting? presetConfigurationSetting,
        IEnumerable<BindableNameValueObject<string, ushort>> categoryOptionList,
        IEnumerable<BindableNameValueObject<string, ushort>> levelList,
        IEnumerable<BindableNameValueObject<string, bool>> autoStartList,
        IEnumerable<BindableNameValueObject<string, NormAreaPatientType>> ageGroupOptionList,
        IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>>
            mainsFrequencyConfigurationList,
        IEnumerable<BindableNameValueObject<string, bool>> stimulusDuringPause,
        IEnumerable<BindableNameValueObject<string, bool>> statusList,
        bool isNew
    )
    {
        Id = preset.Id;
        Created = preset.Created;
        Modified = preset.Modified;
        Name = new StateDataType<string>(preset.Name);
        Description = new StateDataType<string>(preset.Description);
        // A preset with no category is matched as 0, so it picks the option whose Value is 0 if
        // the list has one.
        Category = categoryOptionList.FirstOrDefault(i => i?.Value == preset.Category.GetValueOrDefault());
        DeviceType = (DeviceType)preset.DeviceType;

        // Without a configuration setting, Level, AutoStart, AgeGroup, MainsFrequencyConfiguration
        // and StimulusDuringPause stay null and are skipped by Commit, Revert and IsChanged.
        if (presetConfigurationSetting != null)
        {
            Level = levelList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.Level);
            AutoStart = autoStartList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.AutoStart);
            AgeGroup = ageGroupOptionList.FirstOrDefault(i =>
                i?.Value == (NormAreaPatientType)presetConfigurationSetting.AgeGroup
            );
            MainsFrequencyConfiguration = mainsFrequencyConfigurationList.FirstOrDefault(i =>
                i?.Value == presetConfigurationSetting.MainsFrequencyConfiguration
            );
            StimulusDuringPause = stimulusDuringPause.FirstOrDefault(i =>
                i?.Value == presetConfigurationSetting.StimulusDuringPause
            );
        }

        // Status is keyed on the preset's IsActive flag, so the status list is expected to hold
        // entries for true and false.
        Status = statusList.FirstOrDefault(i => i?.Value == preset.IsActive);

        IsNew = isNew;
    }

    /// <summary>
    /// Each wrapper is committed before IsNew is cleared, so once the row is saved it is no longer
    /// treated as new.
    /// </summary>
    public void Commit()
    {
        Name?.Commit();
        Description?.Commit();
        Category?.Commit();
        Level?.Commit();
        AutoStart?.Commit();
        AgeGroup?.Commit();
        MainsFrequencyConfiguration?.Commit();
        StimulusDuringPause?.Commit();
        Status?.Commit();

        IsNew = false;
    }

    /// <summary>
    /// Only the wrapped values are reverted; IsNew keeps whatever value it had before.
    /// </summary>
    public void Revert()
    {
        Name?.Revert();
        Description?.Revert();
        Category?.Revert();
        Level?.Revert();
        AutoStart?.Revert();
        AgeGroup?.Revert();
        MainsFrequencyConfiguration?.Revert();
        StimulusDuringPause?.Revert();
        Status?.Revert();
    }

    /// <summary>
    /// The sender is matched by reference against each current wrapper, so only the property that
    /// owns it is re-raised. A sender that matches none of them, such as a wrapper that has since
    /// been replaced, still causes IsChanged to be raised.
    /// </summary>
    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (_isValidating)
        {
            return;
        }

        if (sender == Name)
        {
            RaisePropertyChanged(nameof(Name));
        }
        else if (sender == Description)
        {
            RaisePropertyChanged(nameof(Description));
        }
        else if (sender == Category)
        {
            RaisePropertyChanged(nameof(Category));
        }
        else if (sender == Level)
        {
            RaisePropertyChanged(nameof(Level));
        }
        else if (sender == AutoStart)
        {
            RaisePropertyChanged(nameof(AutoStart));
        }
        else if (sender == AgeGroup)
        {
            RaisePropertyChanged(nameof(AgeGroup));
        }
        else if (sender == MainsFrequencyConfiguration)
        {
            RaisePropertyChanged(nameof(MainsFrequencyConfiguration));
        }
        else if (sender == StimulusDuringPause)
        {
            RaisePropertyChanged(nameof(StimulusDuringPause));
        }
        else if (sender == Status)
        {
            RaisePropertyChanged(nameof(Status));
        }

        RaisePropertyChanged(nameof(IsChanged));
    }

    /// <summary>
    /// Only the Name message is gathered, with a line break after it, so a name left empty by the
    /// user gives a one-line text and a valid row gives an empty string. The message comes from the
    /// indexer, so it reflects the last time the indexer checked Name.
    /// </summary>
    public string Error
    {
        get
        {
            var result = new StringBuilder();

            if (Name?.ValidationError?.Length > 0)
            {
                result.AppendLine(Name?.ValidationError);
            }

            return result.ToString();
        }
    }

    /// <summary>
    /// The indexer always returns null. Its outcome is stored in Name.ValidationError for Error and
    /// the wrapper to expose, and any column other than Name leaves everything as it was.
    /// </summary>
    public string? this[string columnName]
    {
        get
        {
            _isValidating = true;

            if (columnName == nameof(Name) && Name != null)
            {
                // The previous message is cleared first, so a name that is valid again loses its
                // old error.
                Name.ValidationError = null;

                if (string.IsNullOrEmpty(Name.Value))
                {
                    // The message is the localized field label followed by a space and the general
                    // invalid-field text, and it is set only for a null or empty value. A name
                    // made only of spaces passes.
                    Name.ValidationError =
                        StringResources.Abr_Name_LayoutItem_Label
                        + " "
                        + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                }
            }

            // The flag is cleared before returning, so changes made outside validation reach
            // OnPropertyChanged again.
            _isValidating = false;

            return null;
        }
    }
}
