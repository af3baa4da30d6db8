/*
 * Holds one instrument's editable settings for a row in a device list. Each field sits in a
 * StateDataType wrapper that tracks the committed and current value, so the row can report what
 * changed, commit or roll back. The constructor fills the wrappers from the Instrument, the Algo
 * and QScreen settings and the option lists. Every setter moves the change handlers from the old
 * wrapper to the new one, so edits inside a wrapper reach OnPropertyChanged, which re-raises the
 * property and the aggregate change flags. The two check lists are copied item by item on
 * assignment and watched per item. Validation writes errors onto the Name and Serial wrappers
 * while a flag mutes change forwarding.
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
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using UserInterface = QuareVel.ANNA.UserInterface.Resources;

namespace QuareVel.ANNA.Modules.DeviceManagement.Models.Device;

/// <summary>
/// Exposes per-wrapper change tracking to the view through BindableBase notifications and validates
/// Name and Serial through IDataErrorInfo.
/// </summary>
public class DeviceListViewItemModel : BindableBase, IListViewItemModel, IDataErrorInfo
{
    #region Properties

    /// <summary>
    /// Every wrapper setter follows the same order: detach OnPropertyChanged from the outgoing
    /// wrapper, store the new one, attach to it, then raise IsChanged. Without the detach, a
    /// replaced wrapper would keep raising notifications on this row and stay referenced by it. A
    /// null value is allowed and simply leaves nothing attached.
    /// </summary>
    public StateDataType<String> Name { get => GetProperty(() => Name); set { if (Name != null) Name.PropertyChanged -= OnPropertyChanged; SetProperty(() => Name, value); if (Name != null) Name.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    /// <summary>
    /// The constructor never assigns this wrapper, so it stays null until set from outside. None of
    /// the change flags, Commit or Revert include it.
    /// </summary>
    public StateDataType<Guid> DeviceTypeSignature { get => GetProperty(() => DeviceTypeSignature); set { if (DeviceTypeSignature != null) DeviceTypeSignature.PropertyChanged -= OnPropertyChanged; SetProperty(() => DeviceTypeSignature, value); if (DeviceTypeSignature != null) DeviceTypeSignature.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<String> Serial { get => GetProperty(() => Serial); set { if (Serial != null) Serial.PropertyChanged -= OnPropertyChanged; SetProperty(() => Serial, value); if (Serial != null) Serial.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<String> Code { get => GetProperty(() => Code); set { if (Code != null) Code.PropertyChanged -= OnPropertyChanged; SetProperty(() => Code, value); if (Code != null) Code.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<Guid?> Site { get => GetProperty(() => Site); set { if (Site != null) Site.PropertyChanged -= OnPropertyChanged; SetProperty(() => Site, value); if (Site != null) Site.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<String> Language { get => GetProperty(() => Language); set { if (Language != null) Language.PropertyChanged -= OnPropertyChanged; SetProperty(() => Language, value); if (Language != null) Language.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }

    public StateDataType<BindableNameValueObject<String, String>?> ResultTermAlgo { get => GetProperty(() => ResultTermAlgo); set { if (ResultTermAlgo != null) ResultTermAlgo.PropertyChanged -= OnPropertyChanged; SetProperty(() => ResultTermAlgo, value); if (ResultTermAlgo != null) ResultTermAlgo.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    /// <summary>
    /// Coupled with DisplayTimeoutAlgo in OnPropertyChanged so the display timeout stays below the
    /// power timeout.
    /// </summary>
    public StateDataType<Int32> PowerTimeoutAlgo { get => GetProperty(() => PowerTimeoutAlgo); set { if (PowerTimeoutAlgo != null) PowerTimeoutAlgo.PropertyChanged -= OnPropertyChanged; SetProperty(() => PowerTimeoutAlgo, value); if (PowerTimeoutAlgo != null) PowerTimeoutAlgo.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<Int32> DisplayTimeoutAlgo { get => GetProperty(() => DisplayTimeoutAlgo); set { if (DisplayTimeoutAlgo != null) DisplayTimeoutAlgo.PropertyChanged -= OnPropertyChanged; SetProperty(() => DisplayTimeoutAlgo, value); if (DisplayTimeoutAlgo != null) DisplayTimeoutAlgo.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<InstrumentMainsFrequencyConfiguration?> MainsFrequencyConfigurationAlgo { get => GetProperty(() => MainsFrequencyConfigurationAlgo); set { if (MainsFrequencyConfigurationAlgo != null) MainsFrequencyConfigurationAlgo.PropertyChanged -= OnPropertyChanged; SetProperty(() => MainsFrequencyConfigurationAlgo, value); if (MainsFrequencyConfigurationAlgo != null) MainsFrequencyConfigurationAlgo.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<Boolean> SupportShowTestResultAsQrCode { get => GetProperty(() => SupportShowTestResultAsQrCode); set { if (SupportShowTestResultAsQrCode != null) SupportShowTestResultAsQrCode.PropertyChanged -= OnPropertyChanged; SetProperty(() => SupportShowTestResultAsQrCode, value); if (SupportShowTestResultAsQrCode != null) SupportShowTestResultAsQrCode.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<BindableNameValueObject<String, String>?> ResultTermQScreen { get => GetProperty(() => ResultTermQScreen); set { if (ResultTermQScreen != null) ResultTermQScreen.PropertyChanged -= OnPropertyChanged; SetProperty(() => ResultTermQScreen, value); if (ResultTermQScreen != null) ResultTermQScreen.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    /// <summary>
    /// Unlike the Algo pair, the QScreen power and display timeouts are not adjusted against each
    /// other when either changes.
    /// </summary>
    public StateDataType<Int32> PowerTimeoutQScreen { get => GetProperty(() => PowerTimeoutQScreen); set { if (PowerTimeoutQScreen != null) PowerTimeoutQScreen.PropertyChanged -= OnPropertyChanged; SetProperty(() => PowerTimeoutQScreen, value); if (PowerTimeoutQScreen != null) PowerTimeoutQScreen.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<Int32> DisplayTimeoutQScreen { get => GetProperty(() => DisplayTimeoutQScreen); set { if (DisplayTimeoutQScreen != null) DisplayTimeoutQScreen.PropertyChanged -= OnPropertyChanged; SetProperty(() => DisplayTimeoutQScreen, value); if (DisplayTimeoutQScreen != null) DisplayTimeoutQScreen.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<InstrumentMainsFrequencyConfiguration?> MainsFrequencyConfigurationQScreen { get => GetProperty(() => MainsFrequencyConfigurationQScreen); set { if (MainsFrequencyConfigurationQScreen != null) MainsFrequencyConfigurationQScreen.PropertyChanged -= OnPropertyChanged; SetProperty(() => MainsFrequencyConfigurationQScreen, value); if (MainsFrequencyConfigurationQScreen != null) MainsFrequencyConfigurationQScreen.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<Int32> CalibPause { get => GetProperty(() => CalibPause); set { if (CalibPause != null) CalibPause.PropertyChanged -= OnPropertyChanged; SetProperty(() => CalibPause, value); if (CalibPause != null) CalibPause.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }

    public StateDataType<InstrumentDataDeletionRule> DataDeletionRule { get => GetProperty(() => DataDeletionRule); set { if (DataDeletionRule != null) DataDeletionRule.PropertyChanged -= OnPropertyChanged; SetProperty(() => DataDeletionRule, value); if (DataDeletionRule != null) DataDeletionRule.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<OpenSessionConceptType> OpenSessionConcept { get => GetProperty(() => OpenSessionConcept); set { if (OpenSessionConcept != null) OpenSessionConcept.PropertyChanged -= OnPropertyChanged; SetProperty(() => OpenSessionConcept, value); if (OpenSessionConcept != null) OpenSessionConcept.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }

    public StateDataType<BindableNameValueObject<String, String>?> AbrAutoStart { get => GetProperty(() => AbrAutoStart); set { if (AbrAutoStart != null) AbrAutoStart.PropertyChanged -= OnPropertyChanged; SetProperty(() => AbrAutoStart, value); if (AbrAutoStart != null) AbrAutoStart.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<BindableNameValueObject<String, String>?> TeFitAssistant { get => GetProperty(() => TeFitAssistant); set { if (TeFitAssistant != null) TeFitAssistant.PropertyChanged -= OnPropertyChanged; SetProperty(() => TeFitAssistant, value); if (TeFitAssistant != null) TeFitAssistant.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<DateTime?> LastSeen { get => GetProperty(() => LastSeen); set { if (LastSeen != null) LastSeen.PropertyChanged -= OnPropertyChanged; SetProperty(() => LastSeen, value); if (LastSeen != null) LastSeen.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<DateTime?> LastUpdated { get => GetProperty(() => LastUpdated); set { if (LastUpdated != null) LastUpdated.PropertyChanged -= OnPropertyChanged; SetProperty(() => LastUpdated, value); if (LastUpdated != null) LastUpdated.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<String> HwVersion { get => GetProperty(() => HwVersion); set { if (HwVersion != null) HwVersion.PropertyChanged -= OnPropertyChanged; SetProperty(() => HwVersion, value); if (HwVersion != null) HwVersion.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
   public StateDataType<Int64?> FwVersion { get => GetProperty(() => FwVersion); set { if (FwVersion != null) FwVersion.PropertyChanged -= OnPropertyChanged; SetProperty(() => FwVersion, value); if (FwVersion != null) FwVersion.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    /// <summary>
    /// Holds a private copy of the login list, so ticking a box changes the copies rather than the
    /// objects the caller passed in. Each copied item is watched through
    /// OnCheckListPropertyChanged.
    /// </summary>
    public StateDataType<List<BindableCheckListObject<Guid>>> CopyLoginNames
    {
        get => GetProperty(() => CopyLoginNames);
        set
        {
            // Before the new list is stored, the outgoing wrapper and each of its items lose their
            // handlers, so edits to the old copies no longer reach this row.
            if (CopyLoginNames != null)
            {
                CopyLoginNames.PropertyChanged -= OnPropertyChanged;

                // A wrapper whose Value is null yields an empty loop through the fallback list.
                foreach (var item in CopyLoginNames?.Value ?? new List<BindableCheckListObject<Guid>>())
                {
                    if (item != null)
                        item.PropertyChanged -= OnCheckListPropertyChanged;
                }
            }

            StateDataType<List<BindableCheckListObject<Guid>>> newValue = value;
            // Only a wrapper carrying a list is rebuilt. A null wrapper or one with a null Value
            // is stored as given.
            if(value?.Value != null)
            {
                // Null entries are dropped, and each remaining item becomes a new
                // BindableCheckListObject built from the source item. The new wrapper takes the
                // incoming list as its first argument and the copies as its second, so the loops
                // below and IsLoginNameListChanged see only the copies.
                var copyValue = (value?.Value ?? []).Where(p => p != null).Select(p => new BindableCheckListObject<Guid>(p)).ToList();
                newValue = new StateDataType<List<BindableCheckListObject<Guid>>>(value.Value, copyValue);
            }

            // The hookup below reads the property back rather than using newValue, so it attaches
            // to whatever SetProperty actually stored.
            SetProperty(() => CopyLoginNames, newValue);

            if (CopyLoginNames != null)
            {
                CopyLoginNames.PropertyChanged += OnPropertyChanged;

                // Each copied item gets OnCheckListPropertyChanged, which turns a tick or untick
                // into the list-level change notifications.
                foreach (var item in CopyLoginNames?.Value ?? new List<BindableCheckListObject<Guid>>())
                {
                    if (item != null)
                        item.PropertyChanged += OnCheckListPropertyChanged;
                }
            }

            this.RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Works the same way as CopyLoginNames: the wrapper is rebuilt around copies of the non-null
    /// facility items, and handlers are moved from the old copies to the new ones.
    /// </summary>
    public StateDataType<List<BindableCheckListObject<Guid>>> CopyFacilities
    {
        get => GetProperty(() => CopyFacilities);
        set
        {
            if (CopyFacilities != null)
            {
                CopyFacilities.PropertyChanged -= OnPropertyChanged;
                foreach (var item in CopyFacilities?.Value ?? new List<BindableCheckListObject<Guid>>())
                {
                    if (item != null)
                        item.PropertyChanged -= OnCheckListPropertyChanged;
                }
            }

            StateDataType<List<BindableCheckListObject<Guid>>> newValue = value;
            // As above, a null wrapper or null list is stored unchanged, and the subscription
            // loops then run over an empty fallback list.
            if (value?.Value != null)
            {
                var copyValue = (value?.Value ?? []).Where(p => p != null).Select(p => new BindableCheckListObject<Guid>(p)).ToList();
                newValue = new StateDataType<List<BindableCheckListObject<Guid>>>(value.Value, copyValue);
            }

            SetProperty(() => CopyFacilities, newValue);

            if (CopyFacilities != null)
            {
                CopyFacilities.PropertyChanged += OnPropertyChanged;
                foreach (var item in CopyFacilities?.Value ?? new List<BindableCheckListObject<Guid>>())
                {
                    if (item != null)
                        item.PropertyChanged += OnCheckListPropertyChanged;
                }
            }

            this.RaisePropertyChanged(nameof(IsChanged));
        }
    }

    /// <summary>
    /// Id and Modified are outside the change flags, Commit and Revert, so they keep whatever the
    /// constructor or a caller assigned.
    /// </summary>
    public StateDataType<Guid> Id { get => GetProperty(() => Id); set { if (Id != null) Id.PropertyChanged -= OnPropertyChanged; SetProperty(() => Id, value); if (Id != null) Id.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }
    public StateDataType<DateTime> Modified { get => GetProperty(() => Modified); set { if (Modified != null) Modified.PropertyChanged -= OnPropertyChanged; SetProperty(() => Modified, value); if (Modified != null) Modified.PropertyChanged += OnPropertyChanged; this.RaisePropertyChanged(nameof(IsChanged)); } }

    /// <summary>
    /// True only while the IDataErrorInfo indexer runs. OnPropertyChanged checks it so that
    /// resetting ValidationError does not bubble up as property changes.
    /// </summary>
    private Boolean _isValidating;

    /// <summary>
    /// Aggregates the four group flags. A null wrapper counts as unchanged, because each check
    /// compares the nullable IsChanged with true.
    /// </summary>
    public Boolean IsChanged => IsDeviceInformationChanged || IsCommonConfigurationChanged || IsLoginNameListChanged || IsFacilityListChanged;
    /// <summary>
    /// Covers the identity and status fields. DeviceTypeSignature, Id and Modified are not part of
    /// it.
    /// </summary>
    public Boolean IsDeviceInformationChanged => Name?.IsChanged == true || Serial?.IsChanged == true || Code?.IsChanged == true || Site?.IsChanged == true || Language?.IsChanged == true || LastSeen?.IsChanged == true || LastUpdated?.IsChanged == true || HwVersion?.IsChanged == true || FwVersion?.IsChanged == true;
    public Boolean IsCommonConfigurationChanged => ResultTermAlgo?.IsChanged == true || PowerTimeoutAlgo?.IsChanged == true || DisplayTimeoutAlgo?.IsChanged == true || MainsFrequencyConfigurationAlgo?.IsChanged == true || SupportShowTestResultAsQrCode?.IsChanged == true || ResultTermQScreen?.IsChanged == true || PowerTimeoutQScreen?.IsChanged == true || DisplayTimeoutQScreen?.IsChanged == true || MainsFrequencyConfigurationQScreen?.IsChanged == true || CalibPause?.IsChanged == true || DataDeletionRule?.IsChanged == true || OpenSessionConcept?.IsChanged == true || AbrAutoStart?.IsChanged == true || TeFitAssistant?.IsChanged == true;
    /// <summary>
    /// True as soon as any copied login item reports a change. Null entries and a missing list
    /// count as unchanged.
    /// </summary>
    public Boolean IsLoginNameListChanged => CopyLoginNames?.Value?.Any(p => p?.IsChanged == true) == true;
    public Boolean IsFacilityListChanged => CopyFacilities?.Value?.Any(p => p?.IsChanged == true) == true;

    /// <summary>
    /// Plain bindable flags that are not wrapped, so they take no part in change tracking or
    /// Revert. Commit resets IsNew to false.
    /// </summary>
    public Boolean IsNew { get => GetProperty(() => IsNew); set => SetProperty(() => IsNew, value); }
    public Boolean SupportsTodo { get => GetProperty(() => SupportsTodo); set => SetProperty(() => SupportsTodo, value); }

    #endregion

    #region Constructors

    /// <param name="device">The instrument.</param>
    /// <param name="resultTerms">Available result terms. The term from the instrument settings are contained within these terms as NameValue element.</param>
    /// <param name="instrumentUsers">Available instrument users that can be mapped to this instrument.</param>
    /// <param name="instrumentFacilities">Available facilities that can be mapped to this instrument. </param>
    /// <param name="supportsTodo">The value indicates whether the current license supports the utilization of the TODO functionality or not.</param>
    public DeviceListViewItemModel(Instrument device, IEnumerable<BindableNameValueObject<String, String>> resultTerms, IEnumerable<BindableNameValueObject<String, String>> abrAutoStartRules, IEnumerable<BindableNameValueObject<String, String>> teoaeProbeFitAssistant, AlgoCommonSettings algoCommonSettings, QScreenConfigurationSettings qScreenConfigurationSettings, List<BindableCheckListObject<Guid>> instrumentUsers, List<BindableCheckListObject<Guid>> instrumentFacilities, Boolean supportsTodo)
    {
        // Assignments of raw values below depend on a conversion from T to StateDataType<T>. Each
        // one goes through the setter, so the handlers are attached as the row is built.
        Id = new(device.Id);
        Name = device.Name;
        Serial = device.Serial;
        Code = device.Code;
        Site = device.SiteId;
        Modified = device.Modified;
        Language = device.LanguagePackName;

        LastSeen = device.LastConnected;
        LastUpdated = device.LastUpdated;
        HwVersion = device.HardwareVersion;
        FwVersion = device.FirmwareBuildNumber;

        // The target-typed conditional leaves the wrapper null when the setting is missing. The
        // null-conditional checks elsewhere then treat the field as unchanged, and
        // OnPropertyChanged skips the timeout coupling.
        PowerTimeoutAlgo = algoCommonSettings.PowerTimeoutMin == null ? null : algoCommonSettings.PowerTimeoutMin.Value;
        DisplayTimeoutAlgo = algoCommonSettings.DisplayTimeoutMin == null ? null : algoCommonSettings.DisplayTimeoutMin.Value;
        MainsFrequencyConfigurationAlgo = algoCommonSettings.MainsFrequencyConfiguration;
        SupportShowTestResultAsQrCode = algoCommonSettings.DisplayQrResultOnDevice;
        // Both result term fields start with the first available term, and both are null when
        // resultTerms is empty.
        ResultTermAlgo = resultTerms.FirstOrDefault();
        ResultTermQScreen = resultTerms.FirstOrDefault();

        // The QScreen values are fixed starting values rather than values read from
        // qScreenConfigurationSettings. Only OpenSessionConcept is read from those settings.
        PowerTimeoutQScreen = 5;
        DisplayTimeoutQScreen = 2;
        MainsFrequencyConfigurationQScreen = null;

        OpenSessionConcept = qScreenConfigurationSettings.OpenSessionConcept;

        // CalibPause also starts from a fixed value and is not read from any settings object.
        CalibPause = 5;

        DataDeletionRule = algoCommonSettings.DataDeletionRule;

        // As with the result terms, the first rule is chosen, or null when the sequence is empty.
        // The same applies to the fit assistant below.
        AbrAutoStart = abrAutoStartRules.FirstOrDefault();

        TeFitAssistant = teoaeProbeFitAssistant.FirstOrDefault();

        // Goes through the copying setter, so the row edits copies and the caller's lists stay as
        // they were.
        CopyLoginNames = instrumentUsers;
        CopyFacilities = instrumentFacilities;
        Modified = new(device.Modified);

        // Set after all wrappers exist, so the row starts as an existing, unchanged instrument.
        IsNew = false;
        SupportsTodo = supportsTodo;
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Makes the current values the new baseline by calling Commit on every tracked wrapper, after
    /// which each change flag reads false. Wrappers that are null are skipped.
    /// </summary>
    public void Commit()
    {
        Name?.Commit();
        Serial?.Commit();
        Code?.Commit();
        Site?.Commit();
        Language?.Commit();

        ResultTermAlgo?.Commit();
        PowerTimeoutAlgo?.Commit();
        DisplayTimeoutAlgo?.Commit();
        MainsFrequencyConfigurationAlgo?.Commit();

        SupportShowTestResultAsQrCode?.Commit();
        ResultTermQScreen?.Commit();
        PowerTimeoutQScreen?.Commit();
        DisplayTimeoutQScreen?.Commit();
        MainsFrequencyConfigurationQScreen?.Commit();
        CalibPause?.Commit();

        DataDeletionRule?.Commit();
        OpenSessionConcept?.Commit();

        AbrAutoStart?.Commit();
        TeFitAssistant?.Commit();

        LastSeen?.Commit();
        LastUpdated?.Commit();
        HwVersion?.Commit();
        FwVersion?.Commit();

        // Each item's IsChecked wrapper is committed before the list wrapper, so every copied item
        // reports itself as unchanged. Items need no null check here, because the setter already
        // filtered nulls out of the copies.
        foreach(var item in CopyLoginNames?.Value ?? [])
            item.IsChecked.Commit();

        foreach (var item in CopyFacilities?.Value ?? [])
            item.IsChecked.Commit();

        // The list wrappers are committed after their items, so their stored original matches the
        // committed copies.
        CopyLoginNames?.Commit();
        CopyFacilities?.Commit();

        // Once committed, the row no longer counts as new.
        IsNew = false;
    }

    /// <summary>
    /// Returns every tracked wrapper to its last committed value in the same order as Commit. IsNew
    /// is left unchanged.
    /// </summary>
    public void Revert()
    {
        Name?.Revert();
        Serial?.Revert();
        Code?.Revert();
        Site?.Revert();
        Language?.Revert();

        ResultTermAlgo?.Revert();
        PowerTimeoutAlgo?.Revert();
        DisplayTimeoutAlgo?.Revert();
        MainsFrequencyConfigurationAlgo?.Revert();

        SupportShowTestResultAsQrCode?.Revert();
        ResultTermQScreen?.Revert();
        PowerTimeoutQScreen?.Revert();
        DisplayTimeoutQScreen?.Revert();
        MainsFrequencyConfigurationQScreen?.Revert();
        CalibPause?.Revert();

        DataDeletionRule?.Revert();
        OpenSessionConcept?.Revert();

        AbrAutoStart?.Revert();
        TeFitAssistant?.Revert();

        LastSeen?.Revert();
        LastUpdated?.Revert();
        HwVersion?.Revert();
        FwVersion?.Revert();

        // Ticks on the current copies are reverted first, so any handler still attached sees the
        // checkbox return to its committed state.
        foreach (var item in CopyLoginNames?.Value ?? [])
            item.IsChecked.Revert();

        foreach (var item in CopyFacilities?.Value ?? [])
            item.IsChecked.Revert();

        // Reassigning through the setter runs the copy step again on the original list. The
        // handlers therefore move to fresh copies, and the edited copies are dropped from the row.
        CopyLoginNames = CopyLoginNames?.OriginalValue;
        CopyFacilities = CopyFacilities?.OriginalValue;
    }

    /// <summary>
    /// Receives PropertyChanged from every wrapper this row subscribed to. It finds the sending
    /// wrapper by reference, re-raises that property's name for bindings, then refreshes the
    /// aggregate flags.
    /// </summary>
    private void OnPropertyChanged(Object? sender, PropertyChangedEventArgs e)
    {
        // Early exit while validating, so that the ValidationError writes in the indexer do not
        // trigger another round of notifications.
        if (_isValidating)
            return;

        // Matches by reference, so only the wrapper currently stored in a property is recognised.
        // A wrapper that has already been replaced was detached in the setter and no longer
        // reaches this point.
        if (sender == Name)
            this.RaisePropertyChanged(nameof(Name));
        else if (sender == Serial)
            this.RaisePropertyChanged(nameof(Serial));
        else if (sender == Code)
            this.RaisePropertyChanged(nameof(Code));
        else if (sender == Site)
            this.RaisePropertyChanged(nameof(Site));
        else if (sender == Language)
            this.RaisePropertyChanged(nameof(Language));
        else if (sender == ResultTermAlgo)
            this.RaisePropertyChanged(nameof(ResultTermAlgo));
        else if (sender == PowerTimeoutAlgo)
        {
            // Keeps display below power. If the power timeout drops to or below the display
            // timeout, display becomes power minus one, but never less than 1. With power 3 and
            // display 5, display becomes 2. With power 1, display is clamped to 1. A lifted
            // comparison against a null value is false, so nothing is adjusted.
            if (PowerTimeoutAlgo?.Value <= DisplayTimeoutAlgo?.Value)
                DisplayTimeoutAlgo!.Value = Math.Max(PowerTimeoutAlgo!.Value - 1, 1);

            this.RaisePropertyChanged(nameof(PowerTimeoutAlgo));
        }
        else if (sender == DisplayTimeoutAlgo)
        {
            // Mirror rule: raising display to or above power pushes power to display plus one.
            // With display 4 and power 4, power becomes 5. If that assignment triggers the power
            // branch, it sees 5 > 4 and changes nothing further.
            if (DisplayTimeoutAlgo?.Value >= PowerTimeoutAlgo?.Value)
                PowerTimeoutAlgo!.Value = DisplayTimeoutAlgo!.Value + 1;

            this.RaisePropertyChanged(nameof(DisplayTimeoutAlgo));
        }
        else if (sender == MainsFrequencyConfigurationAlgo)
            this.RaisePropertyChanged(nameof(MainsFrequencyConfigurationAlgo));
        else if (sender == ResultTermQScreen)
            this.RaisePropertyChanged(nameof(ResultTermQScreen));
        else if (sender == SupportShowTestResultAsQrCode)
            this.RaisePropertyChanged(nameof(SupportShowTestResultAsQrCode));
        else if (sender == PowerTimeoutQScreen)
            this.RaisePropertyChanged(nameof(PowerTimeoutQScreen));
        else if (sender == DisplayTimeoutQScreen)
            this.RaisePropertyChanged(nameof(DisplayTimeoutQScreen));
        else if (sender == MainsFrequencyConfigurationQScreen)
            this.RaisePropertyChanged(nameof(MainsFrequencyConfigurationQScreen));
        else if (sender == CalibPause)
            this.RaisePropertyChanged(nameof(CalibPause));
        else if (sender == DataDeletionRule)
            this.RaisePropertyChanged(nameof(DataDeletionRule));
        else if (sender == OpenSessionConcept)
            this.RaisePropertyChanged(nameof(OpenSessionConcept));
        else if (sender == AbrAutoStart)
            this.RaisePropertyChanged(nameof(AbrAutoStart));
        else if (sender == TeFitAssistant)
            this.RaisePropertyChanged(nameof(TeFitAssistant));
        else if (sender == LastSeen)
            this.RaisePropertyChanged(nameof(LastSeen));
        else if (sender == LastUpdated)
            this.RaisePropertyChanged(nameof(LastUpdated));
        else if (sender == HwVersion)
            this.RaisePropertyChanged(nameof(HwVersion));
        else if (sender == FwVersion)
            this.RaisePropertyChanged(nameof(FwVersion));
        else if (sender == CopyLoginNames)
            this.RaisePropertyChanged(nameof(CopyLoginNames));
        else if (sender == CopyFacilities)
            this.RaisePropertyChanged(nameof(CopyFacilities));

        // Raised for every forwarded change, whichever wrapper sent it. The list flags are
        // refreshed separately by OnCheckListPropertyChanged.
        this.RaisePropertyChanged(nameof(IsDeviceInformationChanged));
        this.RaisePropertyChanged(nameof(IsCommonConfigurationChanged));
        this.RaisePropertyChanged(nameof(IsChanged));
    }

    /// <summary>
    /// Receives notifications from the copied check-list items and turns checkbox changes into the
    /// list-level flags.
    /// </summary>
    private void OnCheckListPropertyChanged(Object? sender, PropertyChangedEventArgs e)
    {
        // Other item property changes are ignored, so only ticking or unticking affects the change
        // state.
        if (e.PropertyName == nameof(BindableCheckListObject<Guid>.IsChecked))
        {
            // The sending item is not matched to its list, so both list flags are raised for a
            // change in either list.
            this.RaisePropertyChanged(nameof(IsLoginNameListChanged));
            this.RaisePropertyChanged(nameof(IsFacilityListChanged));

            this.RaisePropertyChanged(nameof(IsChanged));
        }
    }

    #endregion Methods

    #region Validation

    /// <summary>
    /// Joins the current Name and Serial errors, one per line. It returns an empty string when
    /// neither has an error, and it only reflects errors that the indexer has already written.
    /// </summary>
    public String? Error
    {
        get
        {
            String? result = new StringBuilder()
                .AppendLineIfNotEmpty(Name?.ValidationError)
                .AppendLineIfNotEmpty(Serial?.ValidationError)
                .ToString();
            // A whitespace-only result is normalised to an empty string.
            return String.IsNullOrWhiteSpace(result) ? String.Empty : result;
        }
    }

    /// <summary>
    /// Validates only Name and Serial. It clears the error on the wrapper and writes a new one when
    /// the value is null or empty. Other column names, and null wrappers, leave everything
    /// unchanged.
    /// </summary>
    public String? this[String columnName]
    {
        get
        {
            // Mutes OnPropertyChanged while ValidationError is rewritten below.
            _isValidating = true;

            if (columnName == nameof(Name) && Name != null)
            {
                // Cleared first, so a field that has become valid loses its old message.
                Name.ValidationError = null;

                if (String.IsNullOrEmpty(Name.Value))
                    Name.ValidationError = StringResources.Device_Name_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
            }
            else if (columnName == nameof(Serial) && Serial != null)
            {
                Serial.ValidationError = null;

                if (String.IsNullOrEmpty(Serial.Value))
                    Serial.ValidationError = StringResources.Device_Serial_LayoutItem_Label + " " + UserInterface.Resources.StringResources.Settings_Validation_FieldIsInvalid_MessageBox_Text;
            }

            // Reset before returning, so change forwarding resumes for real edits.
            _isValidating = false;

            // Always returns null, so errors are reported through the wrappers' ValidationError
            // and the Error property rather than through this return value.
            return null;
        }
    }

    #endregion Validation
}
