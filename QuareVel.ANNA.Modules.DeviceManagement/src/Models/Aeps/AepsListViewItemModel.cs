/*
 * Wraps a stored measurement preset and its optional configuration setting as an editable list row
 * for data binding. Each editable field is held in a StateDataType wrapper that tracks its own
 * change state. The row subscribes to every wrapper it holds and relays their change events as
 * change notices for the matching property and for IsChanged. The constructor picks, for each
 * option field, the first entry in a supplied option list whose value equals the stored value.
 * Commit and Revert forward to every non-null wrapper, and the IDataErrorInfo members validate
 * only Name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DeviceManagement.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Aeps;

namespace QuareVel.ANNA.Modules.DeviceManagement.Models.Aeps
{
    /// <summary>
    /// Change state lives in the wrappers, not in this class, so IsChanged is derived from them on
    /// each read.
    /// </summary>
    public class AepsListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
    {
        #region fields

        /// <summary>
        /// True only while the indexer validates, so that OnPropertyChanged ignores any notices the
        /// wrappers raise during validation.
        /// </summary>
        private bool _isValidating;

        #endregion //fields

        #region properties

        /// <summary>
        /// Set once from the preset's numeric device type by a plain cast; the value is not
        /// range-checked.
        /// </summary>
        public DeviceType DeviceType { get; }

        public Guid Id { get; }

        public DateTime Created { get; }

        /// <summary>
        /// Unlike Id and Created, this stays settable after construction.
        /// </summary>
        public DateTime Modified { get; set; }

        /// <summary>
        /// Each wrapper property setter follows this pattern: detach from the old wrapper, store
        /// the new one, then attach to it. Without the detach, a replaced wrapper would keep
        /// relaying its changes into this row. IsChanged is raised because the new wrapper may
        /// carry a different change state.
        /// </summary>
        public StateDataType<string> Name
        {
            get
            {
                return GetProperty(() => Name);
            }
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

        public StateDataType<string> Description
        {
            get
            {
                return GetProperty(() => Description);
            }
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

        /// <summary>
        /// Holds the selected option object from the category list, or null if no option matched
        /// the preset's category.
        /// </summary>
        public StateDataType<BindableNameValueObject<string, ushort>> Category
        {
            get
            {
                return GetProperty(() => Category);
            }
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

        /// <summary>
        /// Chosen by matching the preset's IsActive flag against the boolean option values.
        /// </summary>
        public StateDataType<BindableNameValueObject<string, bool>> Status
        {
            get
            {
                return GetProperty(() => Status);
            }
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
        /// This and the seven configuration properties after it stay null when the preset has no
        /// configuration setting.
        /// </summary>
        public StateDataType<BindableNameValueObject<string, bool>> AutoStart
        {
            get
            {
                return GetProperty(() => AutoStart);
            }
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
        
        public StateDataType<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>> MainsFrequencyConfiguration
        {
            get
            {
                return GetProperty(() => MainsFrequencyConfiguration);
            }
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
        
         public StateDataType<BindableNameValueObject<string, bool>> StimulusDuringPause
        {
            get
            {
                return GetProperty(() => StimulusDuringPause);
            }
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
         
        public StateDataType<BindableNameValueObject<string, ushort>> AbrLevel
        {
            get
            {
                return GetProperty(() => AbrLevel);
            }
            set
            {
                if (AbrLevel != null)
                {
                    AbrLevel.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => AbrLevel, value);

                if (AbrLevel != null)
                {
                    AbrLevel.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        /// <summary>
        /// Matched after casting the stored age group to NormAreaPatientType.
        /// </summary>
        public StateDataType<BindableNameValueObject<string, NormAreaPatientType>> AbrAgeGroup
        {
            get
            {
                return GetProperty(() => AbrAgeGroup);
            }
            set
            {
                if (AbrAgeGroup != null)
                {
                    AbrAgeGroup.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => AbrAgeGroup, value);

                if (AbrAgeGroup != null)
                {
                    AbrAgeGroup.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        public StateDataType<BindableNameValueObject<string, ushort>> AssrLevel
        {
            get
            {
                return GetProperty(() => AssrLevel);
            }
            set
            {
                if (AssrLevel != null)
                {
                    AssrLevel.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => AssrLevel, value);

                if (AssrLevel != null)
                {
                    AssrLevel.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        public StateDataType<BindableNameValueObject<string, ushort>> AssrPassCriterion
        {
            get
            {
                return GetProperty(() => AssrPassCriterion);
            }
            set
            {
                if (AssrPassCriterion != null)
                {
                    AssrPassCriterion.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => AssrPassCriterion, value);

                if (AssrPassCriterion != null)
                {
                    AssrPassCriterion.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }
        
        public StateDataType<BindableNameValueObject<string, ushort>> AssrMeasuringTime
        {
            get
            {
                return GetProperty(() => AssrMeasuringTime);
            }
            set
            {
                if (AssrMeasuringTime != null)
                {
                    AssrMeasuringTime.PropertyChanged -= OnPropertyChanged;
                }

                SetProperty(() => AssrMeasuringTime, value);

                if (AssrMeasuringTime != null)
                {
                    AssrMeasuringTime.PropertyChanged += OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        /// <summary>
        /// Null wrappers count as unchanged. For example, if only Status reports a change, every
        /// earlier check falls through and the last line returns true. IsNew plays no part here.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if (Name?.IsChanged == true) return true;
                if (Description?.IsChanged == true) return true;
                if (Category?.IsChanged == true) return true;
                if (AutoStart?.IsChanged == true) return true;
                if (MainsFrequencyConfiguration?.IsChanged == true) return true;
                if (StimulusDuringPause?.IsChanged == true) return true;
                if (AbrLevel?.IsChanged == true) return true;
                if (AbrAgeGroup?.IsChanged == true) return true;
                if (AssrLevel?.IsChanged == true) return true;
                if (AssrPassCriterion?.IsChanged == true) return true;
                if (AssrMeasuringTime?.IsChanged == true) return true;
                return Status?.IsChanged == true;
            }
        }

        /// <summary>
        /// Not a wrapper, so it is not relayed through OnPropertyChanged and is not counted by
        /// IsChanged.
        /// </summary>
        public bool IsNew
        {
            get { return GetProperty(() => IsNew); }
            set { SetProperty(() => IsNew, value); }
        }

        #endregion //properties

        #region constructor

        /// <summary>
        /// Every option list is searched with FirstOrDefault. Null entries are skipped through
        /// i?.Value, duplicate values resolve to the first entry, and no match leaves the property
        /// null. The preset and the four lists used outside the configuration block must be
        /// non-null. The other lists are read only when presetConfigurationSetting is set.
        /// </summary>
        public AepsListViewItemModel(InstrumentMeasurementPreset preset,
            QScreenAepsPresetConfigurationSetting presetConfigurationSetting,
            IEnumerable<BindableNameValueObject<string, ushort>> categoryOptionList,
            IEnumerable<BindableNameValueObject<string, ushort>> abrLevelList,
            IEnumerable<BindableNameValueObject<string, ushort>> assrLevelList,
            IEnumerable<BindableNameValueObject<string, NormAreaPatientType>> ageGroupOptionList,
            IEnumerable<BindableNameValueObject<string, ushort>> criterionOptions,
            IEnumerable<BindableNameValueObject<string, bool>> autoStartList,
            IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration>> mainsFrequencyConfigurationList,
            IEnumerable<BindableNameValueObject<string, bool>> stimulusDuringPause,
            IEnumerable<BindableNameValueObject<string, ushort>> measuringTimeOptions,
            IEnumerable<BindableNameValueObject<string, bool>> statusList, 
            bool isNew)
        {
            Id = preset.Id;
            Created = preset.Created;
            Modified = preset.Modified;

            // Name and Description always get a fresh wrapper, so unlike the option properties
            // they are never null after construction.
            Name = new StateDataType<string>(preset.Name);
            Description = new StateDataType<string>(preset.Description);
            // GetValueOrDefault makes a missing category match the option whose value is 0. For
            // example, a null preset.Category selects the option with Value 0, if the list has
            // one.
            Category = categoryOptionList.FirstOrDefault(i => i?.Value == preset.Category.GetValueOrDefault());
            Status = statusList.FirstOrDefault(i => i?.Value == preset.IsActive);
            // Assigned without a setter pattern, because DeviceType is get-only and needs no
            // change tracking.
            DeviceType = (DeviceType)preset.DeviceType;

            // When the setting is null, the null-conditional calls in IsChanged, Commit and Revert
            // skip the eight properties set in this block.
            if (presetConfigurationSetting != null)
            {
                AutoStart =  autoStartList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.AutoStart);
                MainsFrequencyConfiguration = mainsFrequencyConfigurationList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.MainsFrequencyConfiguration);
                StimulusDuringPause = stimulusDuringPause.FirstOrDefault(i => i?.Value == presetConfigurationSetting.StimulusDuringPause);
                AbrLevel = abrLevelList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.AbrLevel);
                // The stored age group is cast before the comparison, because the option values
                // are of type NormAreaPatientType.
                AbrAgeGroup = ageGroupOptionList.FirstOrDefault(i => i?.Value == (NormAreaPatientType)presetConfigurationSetting.AbrAgeGroup);
                AssrLevel = assrLevelList.FirstOrDefault(i => i?.Value == presetConfigurationSetting.AssrLevel);
                // Like the others, this leaves the property null when no criterion option matches
                // the stored value.
                AssrPassCriterion = criterionOptions.FirstOrDefault(i => i?.Value == presetConfigurationSetting.AssrPassCriterion);
                AssrMeasuringTime = measuringTimeOptions.FirstOrDefault(i => i?.Value == presetConfigurationSetting.AssrMeasuringTime);
            }

            // Set last; it does not depend on any of the wrapper assignments above.
            IsNew = isNew;
        }

        #endregion // constructor

        #region methods

        /// <summary>
        /// Each non-null wrapper accepts its current value as its new baseline, so IsChanged reads
        /// false afterwards. Clearing IsNew marks the row as saved.
        /// </summary>
        public void Commit()
        {
            Name?.Commit();
            Description?.Commit();
            Category?.Commit();
            Status?.Commit();
            MainsFrequencyConfiguration?.Commit();
            AutoStart?.Commit();
            StimulusDuringPause?.Commit();
            AbrLevel?.Commit();
            AbrAgeGroup?.Commit();
            AssrLevel?.Commit();
            AssrPassCriterion?.Commit();
            AssrMeasuringTime?.Commit();
            IsNew = false;
        }

        /// <summary>
        /// Returns each non-null wrapper to its last committed value. IsNew is left untouched, so a
        /// reverted new row stays new.
        /// </summary>
        public void Revert()
        {
            Name?.Revert();
            Description?.Revert();
            Category?.Revert();
            Status?.Revert();
            AutoStart?.Revert();
            MainsFrequencyConfiguration?.Revert();
            StimulusDuringPause?.Revert();
            AbrLevel?.Revert();
            AbrAgeGroup?.Revert();
            AssrLevel?.Revert();
            AssrPassCriterion?.Revert();
            AssrMeasuringTime?.Revert();
        }

        /// <summary>
        /// Finds which wrapper raised the event by comparing it with each property in turn. It then
        /// re-raises the event under that property's name, so bindings on the row refresh. If one
        /// wrapper instance were held by two properties, the first matching branch wins.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Skips relaying while the indexer rewrites Name.ValidationError, so validation does
            // not trigger fresh change notices.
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
            else if (sender == Status)
            {
                RaisePropertyChanged(nameof(Status));
            }
            else if (sender == AutoStart)
            {
                RaisePropertyChanged(nameof(AutoStart));
            }
            else if (sender == MainsFrequencyConfiguration)
            {
                RaisePropertyChanged(nameof(MainsFrequencyConfiguration));
            }
            else if (sender == StimulusDuringPause)
            {
                RaisePropertyChanged(nameof(StimulusDuringPause));
            }
            else if (sender == AbrLevel)
            {
                RaisePropertyChanged(nameof(AbrLevel));
            }
            else if (sender == AbrAgeGroup)
            {
                RaisePropertyChanged(nameof(AbrAgeGroup));
            }
            else if (sender == AssrLevel)
            {
                RaisePropertyChanged(nameof(AssrLevel));
            }
            else if (sender == AssrPassCriterion)
            {
                RaisePropertyChanged(nameof(AssrPassCriterion));
            }
            else if (sender == AssrMeasuringTime)
            {
                RaisePropertyChanged(nameof(AssrMeasuringTime));
            }

            // Raised after every relayed event, even when the sender matched none of the
            // properties.
            RaisePropertyChanged(nameof(IsChanged));
        }


        /// <summary>
        /// Only Name's validation message is collected, and that message exists only after the
        /// indexer has run for Name. With no message, this returns an empty string.
        /// </summary>
        public string Error
        {
            get
            {
                var stringBuilder = new StringBuilder();

                if (Name?.ValidationError?.Length > 0)
                {
                    stringBuilder.AppendLine(Name?.ValidationError);
                }

                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// Only the Name column is checked; other column names do no work. The check writes its
        /// result to Name.ValidationError, which Error then reads.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                _isValidating = true;

                if (columnName == nameof(Name))
                {
                    if (Name != null)
                    {
                        // Cleared first, so a name that has become valid drops the message from
                        // the previous check.
                        Name.ValidationError = null;

                        // A null name and an empty name both fail this check, but a
                        // whitespace-only name passes.
                        if (string.IsNullOrEmpty(Name.Value))
                        {
                            // The message joins the name label from this module's resources with a
                            // general invalid-field text from the user interface resources.
                            Name.ValidationError = $"{StringResources.Abr_Name_LayoutItem_Label} {UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text}";
                        }
                    }
                }

                // The flag is reset before returning, so wrapper changes made by the user are
                // relayed again.
                _isValidating = false;

                return null;
            }
        }

        #endregion //methods
    }
}
