/*
 * Holds one editable DPOAE measurement preset as a bindable item. Each editable setting sits in a
 * state wrapper that has a current value, an original value and an IsChanged flag, and the item
 * turns the wrappers' change events into its own property notifications and one combined
 * IsChanged. The public constructor reads the preset and its configuration and picks the matching
 * entries from the option lists it is given. Commit and Revert go through every wrapper to accept
 * or undo edits. Checked frequencies drive the pass criterion choices, and IDataErrorInfo
 * validation covers only an empty Name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.DeviceManagement.Resources;
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;
using UserInterfaceResources = QuareVel.ANNA.UserInterface.Resources;

namespace QuareVel.ANNA.Modules.DeviceManagement.Models.Dpoae
{
    /// <summary>
    /// Represents the model for a single DPOAE list view item in device management.
    /// </summary>
    public class DpoaeListViewItemModel
        : BindableBase,
        IListViewItemModel,
        IDataErrorInfo
    {
        /// <summary>
        /// Used only in the FrequencyList setter, to build the comparer that decides whether two
        /// frequency lists count as equal.
        /// </summary>
        private readonly IEnumerableExtensionsService _enumerableService;
        /// <summary>
        /// Set only while the error indexer runs. Both change handlers return at once while it is
        /// true, so writing a ValidationError does not raise item notifications in the middle of
        /// validation.
        /// </summary>
        private bool _isValidating = false;

        /// <summary>
        /// Only stores the service. Every wrapper property stays unset (null), so IsChanged is
        /// false and Commit and Revert skip those properties.
        /// </summary>
        internal DpoaeListViewItemModel(IEnumerableExtensionsService enumerableService)
        {
            // A missing service fails here, because the FrequencyList setter needs it whenever it
            // is given a non-null list.
            this._enumerableService = enumerableService
                ?? throw new ArgumentNullException(nameof(enumerableService));
        }

        /// <summary>
        /// Each option list supplies the selectable entries. For each setting, the entry whose
        /// Value equals the preset's value is picked, and FirstOrDefault gives null when none
        /// matches. Each assignment goes through its property setter, so the wrappers are hooked to
        /// this item's handlers as they are created.
        /// </summary>
        public DpoaeListViewItemModel(
            IEnumerableExtensionsService enumerableService,
            InstrumentMeasurementPreset preset,
            QScreenDpoaePresetConfigurationSetting presetConfigurationSetting,
            IProvideInstrumentImage devicePlatformImageProviderService,
            IEnumerable<BindableNameValueObject<string, ushort>> categoryOptionList,
            IEnumerable<BindableNameValueObject<string, ushort>> l2List,
            IEnumerable<BindableNameValueObject<string, L1Values>> l1List,
            Dictionary<string, ushort> frequencyList,
            IEnumerable<BindableNameValueObject<string, bool>> autoStopList,
            IEnumerable<BindableNameValueObject<string, MinLevelValues>> minLevelList,
            IEnumerable<BindableNameValueObject<string, short>> snrList,
            IEnumerable<BindableNameValueObject<string, short>> retestFrequencyOptionList,
            IEnumerable<BindableNameValueObject<string, bool>> statusList,
            bool isNew
        ) : this(enumerableService)
        {
            this.Id = preset.Id;
            this.Created = preset.Created;
            this.Modified = preset.Modified;

            this.Name = new StateDataType<string>(preset.Name);
            this.Description = new StateDataType<string>(preset.Description);
            // A null preset category is matched as 0, and the null-conditional lets the option
            // list hold null entries without throwing.
            this.Category = categoryOptionList
                .FirstOrDefault(i => i?.Value == (preset.Category ?? 0));
            this.DeviceType = (DeviceType)preset.DeviceType;

            // With no configuration setting, L2, L1, FrequencyList, PassCriterion, AutoStop,
            // MinLevel, Snr and RetestFrequencies stay null. PassCriterionList then stays empty.
            if (presetConfigurationSetting != null)
            {
                this.L2 = l2List.FirstOrDefault(i => i.Value == presetConfigurationSetting.L2);
                this.L1 = l1List.FirstOrDefault(i => i.Value == presetConfigurationSetting.L1);
                // Each dictionary entry becomes one list item: the key is its display name and the
                // value its frequency. An item starts checked only if the preset's frequency
                // collection contains that value, so a null collection leaves every item
                // unchecked.
                this.FrequencyList = frequencyList
                    .Select(item => new DpoaeItemModelFrequencyListItem(
                        item.Key,
                        item.Value,
                        presetConfigurationSetting.Frequecies?.Contains(item.Value) == true
                    ))
                    .ToList();
                // FrequencyList has already been assigned here, so its setter built the choice
                // list while PassCriterion was still null and did no lowering. The preset value is
                // taken as it is, even if it is above the number of checked frequencies.
                this.PassCriterion = presetConfigurationSetting.PassCriterion;
                this.AutoStop = autoStopList.FirstOrDefault(i => i.Value == presetConfigurationSetting.AutoStop);
                this.MinLevel = minLevelList.FirstOrDefault(i => i.Value == presetConfigurationSetting.MinLevel);
                this.Snr = snrList.FirstOrDefault(i => i.Value == presetConfigurationSetting.Snr);
                this.RetestFrequencies = retestFrequencyOptionList.FirstOrDefault(i => i.Value == presetConfigurationSetting.RetestFrequencies);
            }

            // Status is matched against the preset's IsActive flag outside the configuration
            // block, so it is set even when no configuration is given.
            this.Status = statusList.FirstOrDefault(i => i.Value == preset.IsActive);

            this.IsNew = isNew;
        }

        #region Observable Properties

        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Id and Created come only from the preset in the public constructor and cannot change
        /// afterwards.
        /// </summary>
        public Guid Id { get; }

        public DateTime Created { get; }

        /// <summary>
        /// Modified is a plain property with no wrapper, so it takes no part in IsChanged, Commit
        /// or Revert.
        /// </summary>
        public DateTime Modified { get; set; }

        /// <summary>
        /// The same setter pattern appears on every wrapper property. Unhooking the old wrapper
        /// stops a replaced wrapper from still raising changes into this item. Reassigning the same
        /// wrapper unhooks it and hooks it again, so it keeps exactly one subscription. IsChanged
        /// is raised every time because the new wrapper may differ in change state.
        /// </summary>
        public StateDataType<string> Name
        {
            get => GetProperty(() => Name);
            set
            {
                if (Name != null)
                {
                    Name.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => Name, value);

                if (Name != null)
                {
                    Name.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        public StateDataType<string> Description
        {
            get => GetProperty(() => Description);
            set
            {
                if (Description != null)
                {
                    Description.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => Description, value);

                if (Description != null)
                {
                    Description.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        /// <summary>
        /// Only the whole Category wrapper is watched here, not the selected option object inside
        /// it.
        /// </summary>
        public StateDataType<BindableNameValueObject<string, ushort>> Category
        {
            get => GetProperty(() => Category);
            set
            {
                if (Category != null)
                {
                    Category.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => Category, value);

                if (Category != null)
                {
                    Category.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string, ushort>> L2
        {
            get => GetProperty(() => L2);
            set
            {
                if (L2 != null)
                {
                    L2.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => L2, value);

                if (L2 != null)
                {
                    L2.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string, L1Values>> L1
        {
            get => GetProperty(() => L1);
            set
            {
                if (L1 != null)
                {
                    L1.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => L1, value);

                if (L1 != null)
                {
                    L1.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        /// <summary>
        /// This setter differs from the others. Besides the wrapper, it unhooks and rehooks every
        /// list item, because checkbox edits are raised by the items and not by the wrapper. It
        /// also rewraps any non-null list and rebuilds the pass criterion choices.
        /// </summary>
        public StateDataType<List<DpoaeItemModelFrequencyListItem>> FrequencyList
        {
            get => GetProperty(() => FrequencyList);
            set
            {
                if (FrequencyList != null)
                {
                    FrequencyList.PropertyChanged -= this.OnPropertyChanged;

                    // The ?? [] guard covers a wrapper whose Value is null: the loop then runs
                    // zero times instead of throwing.
                    foreach (var item in FrequencyList?.Value ?? [])
                    {
                        item.PropertyChanged -= this.OnFrequencyListPropertyChanged;
                    }
                }

                // When the incoming wrapper has no list, it is stored as given, without
                // rewrapping.
                var finalizedValue = value;

                if (value?.Value != null)
                {
                    // Each item is copied with the item copy constructor, so the new wrapper also
                    // holds a second set of item objects apart from the live items in value.Value.
                    var cloneList = value.Value
                        .Select(item =>
                        {
                            return new DpoaeItemModelFrequencyListItem(item);
                        })
                        .ToList();

                    // The lambda returns true only when both lists are non-null and no item in
                    // either reports IsChanged. Any edited checkbox makes the two lists compare as
                    // different.
                    var comparer = this._enumerableService.CreateComparerForElements<List<DpoaeItemModelFrequencyListItem>>(
                        [],
                        (x, y) =>
                        {
                            bool xChanged = !(x?.Any(o => o.IsChanged) ?? true);
                            bool yChanged = !(y?.Any(o => o.IsChanged) ?? true);

                            return xChanged && yChanged;
                        }
                    );

                    // The new wrapper keeps the live items from value.Value, so the handlers
                    // hooked below attach to the same objects that later hold the edits.
                    finalizedValue = new StateDataType<List<DpoaeItemModelFrequencyListItem>>(value.Value, cloneList, comparer);
                }

                SetProperty(() => FrequencyList, finalizedValue);

                // This runs before the items are hooked. If it lowers PassCriterion, that change
                // reaches this item through the PassCriterion wrapper event, not through the
                // frequency handler.
                UpdatePassCriterionList();

                if (FrequencyList != null)
                {
                    FrequencyList.PropertyChanged += this.OnPropertyChanged;

                    foreach (var item in FrequencyList?.Value ?? [])
                    {
                        item.PropertyChanged += this.OnFrequencyListPropertyChanged;
                    }
                }

                RaisePropertyChanged(nameof(this.IsChanged));
                RaisePropertyChanged(nameof(this.FrequencyListString));
            }
        }

        /// <summary>
        /// Joins the names of the checked items in list order. For example, with items A, B and C
        /// where A and C are checked, it gives "A, C". It returns null only when there is no list.
        /// </summary>
        public string FrequencyListString
        {
            get
            {
                return this.FrequencyList?.Value == null
                    ? null
                    : string.Join(", ", this.FrequencyList.Value.Where(item => item.IsChecked).Select(item => item.Name));
            }
        }

        /// <summary>
        /// PassCriterion is the number of checked frequencies needed to pass, and
        /// UpdatePassCriterionList keeps it at or below the number of choices.
        /// </summary>
        public StateDataType<short> PassCriterion
        {
            get => GetProperty(() => PassCriterion);
            set
            {
                if (PassCriterion != null)
                {
                    PassCriterion.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => PassCriterion, value);

                if (PassCriterion != null)
                {
                    PassCriterion.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        /// <summary>
        /// Returns the display text of the choice whose value equals the current criterion, or null
        /// when no choice has that value.
        /// </summary>
        public string PassCriterionString
        {
            get => this.PassCriterionList.FirstOrDefault(item => item.Value == this.PassCriterion.Value)?.Name;
        }

        public StateDataType<BindableNameValueObject<string, bool>> AutoStop
        {
            get => GetProperty(() => AutoStop);
            set
            {
                if (AutoStop != null)
                {
                    AutoStop.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => AutoStop, value);

                if (AutoStop != null)
                {
                    AutoStop.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string, MinLevelValues>> MinLevel
        {
            get => GetProperty(() => MinLevel);
            set
            {
                if (MinLevel != null)
                {
                    MinLevel.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => MinLevel, value);

                if (MinLevel != null)
                {
                    MinLevel.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string, short>> Snr
        {
            get => GetProperty(() => Snr);
            set
            {
                if (Snr != null)
                {
                    Snr.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => Snr, value);

                if (Snr != null)
                {
                    Snr.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string, short>> RetestFrequencies
        {
            get => GetProperty(() => RetestFrequencies);
            set
            {
                if (RetestFrequencies != null)
                {
                    RetestFrequencies.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => RetestFrequencies, value);

                if (RetestFrequencies != null)
                {
                    RetestFrequencies.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        public StateDataType<BindableNameValueObject<string, bool>> Status
        {
            get => GetProperty(() => Status);
            set
            {
                if (Status != null)
                {
                    Status.PropertyChanged -= this.OnPropertyChanged;
                }

                SetProperty(() => Status, value);

                if (Status != null)
                {
                    Status.PropertyChanged += this.OnPropertyChanged;
                }

                RaisePropertyChanged(nameof(this.IsChanged));
            }
        }

        #endregion

        /// <summary>
        /// Null wrappers count as unchanged. The frequency list is judged by its items, not by the
        /// wrapper's own IsChanged, so checking and then unchecking the same frequency counts as
        /// unchanged again, as long as the item's flag goes back.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                var result = (this.Name?.IsChanged ?? false)
                    || (this.Description?.IsChanged ?? false)
                    || (this.Category?.IsChanged ?? false)
                    || (this.L2?.IsChanged ?? false)
                    || (this.L1?.IsChanged ?? false)
                    || (this.PassCriterion?.IsChanged ?? false)
                    || (this.AutoStop?.IsChanged ?? false)
                    || (this.MinLevel?.IsChanged ?? false)
                    || (this.Snr?.IsChanged ?? false)
                    || (this.RetestFrequencies?.IsChanged ?? false)
                    || (this.Status?.IsChanged ?? false)
                    || AnyFrequencyCheckedChanged;

                return result;
            }
        }

        #region Extra Properties

        /// <summary>
        /// IsNew is not part of IsChanged. Commit clears it and Revert leaves it as it is.
        /// </summary>
        public bool IsNew
        {
            get => GetProperty(() => IsNew);
            set => SetProperty(() => IsNew, value);
        }

        #endregion

        #region Extra Observable Collections

        /// <summary>
        /// Holds one choice for each count from 1 to the number of checked frequencies. It is
        /// rebuilt only when that number changes.
        /// </summary>
        public ObservableCollection<NameValueObject<string, short>> PassCriterionList { get; } = new ObservableCollection<NameValueObject<string, short>>();

        #endregion

        private bool AnyFrequencyCheckedChanged
        {
            get => this.FrequencyList?.Value?.Any(d => d.IsChanged) == true;
        }

        #region Object Methods

        /// <summary>
        /// The frequency list is committed differently from the other settings. Assigning its own
        /// Value back through the setter builds a fresh wrapper and item copies from the current
        /// items, and then each item's checkbox state is committed.
        /// </summary>
        public void Commit()
        {
            this.Name?.Commit();
            this.Description?.Commit();
            this.Category?.Commit();
            this.L2?.Commit();
            this.L1?.Commit();
            // Rewrapping here also replaces the copies in the wrapper, so the copies match the
            // current edits.
            this.FrequencyList = this.FrequencyList?.Value;
            if (this.FrequencyList?.Value != null)
            {
                foreach (var item in this.FrequencyList?.Value)
                {
                    item.IsChecked.Commit();
                }
            }

            this.PassCriterion?.Commit();
            this.AutoStop?.Commit();
            this.MinLevel?.Commit();
            this.Snr?.Commit();
            this.RetestFrequencies?.Commit();
            this.Status?.Commit();
            this.IsNew = false;
        }

        /// <summary>
        /// The frequency list is rebuilt from the wrapper's OriginalValue through the setter.
        /// PassCriterion is reverted only after that, so any lowering done while the list was
        /// rebuilt is followed by the wrapper's own revert.
        /// </summary>
        public void Revert()
        {
            this.Name?.Revert();
            this.Description?.Revert();
            this.Category?.Revert();
            this.L2?.Revert();
            this.L1?.Revert();
            this.FrequencyList = this.FrequencyList?.OriginalValue;
            // The setter has already run the update. This second call returns at once when the
            // number of checked frequencies matches the choice count, and rebuilds otherwise.
            UpdatePassCriterionList();
            this.PassCriterion?.Revert();
            this.AutoStop?.Revert();
            this.MinLevel?.Revert();
            this.Snr?.Revert();
            this.RetestFrequencies?.Revert();
            this.Status?.Revert();
        }
        #endregion

        /// <summary>
        /// Handles changes of a single frequency list item, keeping at least one frequency checked.
        /// </summary>
        private void OnFrequencyListPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this._isValidating)
            {
                return;
            }

            // When an edit leaves no frequency checked, the item that raised the event is checked
            // again, so at least one frequency stays checked. The choice list is not rebuilt on
            // that path.
            if (this.FrequencyList?.Value?.Any(item => item.IsChecked) != true)
            {
                // The cast holds because this handler is attached only to frequency list items.
                var stateProp = (DpoaeItemModelFrequencyListItem)sender;
                stateProp.IsChecked.Value = true;
            }
            else
            {
                // A checked-count change rebuilds the choices and may lower PassCriterion. For
                // example, going from 4 checked to 3 with a criterion of 4 sets it to 3.
                this.UpdatePassCriterionList();
            }

            RaisePropertyChanged(nameof(this.FrequencyListString));
            RaisePropertyChanged(nameof(this.IsChanged));
        }

        /// <summary>
        /// Forwards property changes of the state values as property changes of this item.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Shares the validation flag with the frequency handler, so a ValidationError written
            // in the indexer is not forwarded.
            if (this._isValidating)
            {
                return;
            }

            // The sender is compared by reference with each current wrapper to find the item
            // property to raise. The frequency list and pass criterion wrappers also raise their
            // derived string properties.
            if (sender == this.Name)
            {
                RaisePropertyChanged(nameof(this.Name));
            }
            else if (sender == this.Description)
            {
                RaisePropertyChanged(nameof(this.Description));
            }
            else if (sender == this.Category)
            {
                RaisePropertyChanged(nameof(this.Category));
            }
            else if (sender == this.L2)
            {
                RaisePropertyChanged(nameof(this.L2));
            }
            else if (sender == this.L1)
            {
                RaisePropertyChanged(nameof(this.L1));
            }
            else if (sender == this.FrequencyList)
            {
                RaisePropertyChanged(nameof(this.FrequencyList));
                RaisePropertyChanged(nameof(this.FrequencyListString));
            }
            else if (sender == this.PassCriterion)
            {
                RaisePropertyChanged(nameof(this.PassCriterion));
                RaisePropertyChanged(nameof(this.PassCriterionString));
            }
            else if (sender == this.AutoStop)
            {
                RaisePropertyChanged(nameof(this.AutoStop));
            }
            else if (sender == this.MinLevel)
            {
                RaisePropertyChanged(nameof(this.MinLevel));
            }
            else if (sender == this.Snr)
            {
                RaisePropertyChanged(nameof(this.Snr));
            }
            else if (sender == this.RetestFrequencies)
            {
                RaisePropertyChanged(nameof(this.RetestFrequencies));
            }
            else if (sender == this.Status)
            {
                RaisePropertyChanged(nameof(this.Status));
            }

            // Raised even when the sender matches no current wrapper.
            RaisePropertyChanged(nameof(this.IsChanged));
        }

        /// <summary>
        /// The choices are labelled "n &lt;word&gt; &lt;of-word&gt; total", with one resource word
        /// for the first entry and another for the rest, and their values run from 1 to the checked
        /// count. With 3 checked frequencies there are three entries with values 1, 2 and 3.
        /// </summary>
        private void UpdatePassCriterionList()
        {
            // The count is null when there is no list. The comparison below is then false and the
            // loop does not run, so the choices are cleared and none are added.
            var frequencyListCount = this.FrequencyList?.Value?.Count(item => item.IsChecked);
            // Only the number of checked frequencies is compared. Swapping which frequencies are
            // checked while keeping the same number leaves the choices and PassCriterion
            // untouched.
            if (this.PassCriterionList.Count == frequencyListCount)
            {
                return;
            }

            this.PassCriterionList.Clear();
            for (var i = 0; i < frequencyListCount; i++)
            {
                var item = $"{i + 1} {(i == 0 ? StringResources.DpoaeListViewItemModel_UpdatePassCriterionList_Frequency : StringResources.DpoaeListViewItemModel_UpdatePassCriterionList_Frequencies)} {StringResources.DpoaeListViewItemModel_UpdatePassCriterionList_Of} {frequencyListCount}";
                this.PassCriterionList.Add(new NameValueObject<string, short>(item, (short)(i + 1)));
            }

            // A criterion higher than the number of choices is lowered to the last choice. For
            // example, if the criterion is 4 and only 2 frequencies are checked, it becomes 2.
            // With no choices the criterion is left as it is.
            if (this.PassCriterion?.Value > this.PassCriterionList.Count && this.PassCriterionList.Count > 0)
            {
                this.PassCriterion.Value = this.PassCriterionList.Last().Value;
            }
        }

        #region IDataErrorInfo Implementation

        /// <summary>
        /// Reports only Name's stored validation error, and gives an empty string when there is
        /// none. The error is written only by the indexer, so Error stays empty until Name has been
        /// validated there.
        /// </summary>
        public string Error
        {
            get
            {
                var error = new StringBuilder();

                if (this.Name?.ValidationError?.Length > 0)
                {
                    error.AppendLine(this.Name?.ValidationError);
                }

                return error.ToString();
            }
        }

        // Error indexer
        public string this[string columnName]
        {
            // Only the "Name" column is checked. A null or empty Name stores a message in
            // Name.ValidationError. Any other column, and Name itself, always gets null back here,
            // so the message reaches binding only through Error or the wrapper.
            get
            {
                this._isValidating = true;

                if (columnName == "Name" && this.Name != null)
                {
                    // The earlier error is cleared first, so a Name that is valid now leaves no
                    // old message behind.
                    this.Name.ValidationError = null;
                    if (string.IsNullOrEmpty(this.Name.Value))
                    {
                        this.Name.ValidationError = StringResources.Dpoae_Name_LayoutItem_Label
                            + " "
                            + UserInterfaceResources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
                    }
                }

                // The flag is cleared before returning, so later change events are forwarded
                // again.
                this._isValidating = false;

                return null;
            }
        }

        #endregion
    }
}
