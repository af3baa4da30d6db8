/*
 * Holds the bindable state of the patient list view model. Most properties keep their values
 * through DevExpress ViewModelBase GetProperty/SetProperty, which raise change notifications. The
 * SelectedTest setter resets the comment entry and updates the group marker, sequence marker and
 * test viewer before it stores the new test. The permission flags ask
 * _verifyAccessPermissionService each time they are read, and the service properties look up
 * DevExpress services, some by key, on every access. PatientIncompleteCount reads Data under
 * _syncLock.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using QuareVel.ANNA.Dto;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.JALROVEX.Model;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace QuareVel.ANNA.Modules.Patient.ViewModels;

public partial class PatientListViewModel : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization,
    QuareVel.UserInterface.Contracts.Gui.Services.IProvidePrepareLogoff, IDisposable
{
    /// <summary>
    /// The private setter means only this class replaces the option list, and the UI learns of it
    /// through the change notification.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, bool>> IncludeRiskPatientsOptions
    {
        get => GetProperty(() => IncludeRiskPatientsOptions);
        private set => SetProperty(() => IncludeRiskPatientsOptions, value);
    }

    public bool IncludePatientsInWorklist
    {
        get => GetProperty(() => IncludePatientsInWorklist);
        set => SetProperty(() => IncludePatientsInWorklist, value);
    }

    public bool SelectLinkedTests
    {
        get => GetProperty(() => SelectLinkedTests);
        set => SetProperty(() => SelectLinkedTests, value);
    }

    public PatientSearchItemModel PatientSearchItem
    {
        get => GetProperty(() => PatientSearchItem);
        set => SetProperty(() => PatientSearchItem, value);
    }

    public PatientListViewItemModel CurrentPatient
    {
        get => GetProperty(() => CurrentPatient);
        set => SetProperty(() => CurrentPatient, value);
    }

    public PatientListViewItemModel SelectedPatient
    {
        get => GetProperty(() => SelectedPatient);
        set => SetProperty(() => SelectedPatient, value);
    }

    /// <summary>
    /// Write-only: there is no getter, and the value is kept in _selectedTest. The three Set calls
    /// get the new value before _selectedTest is assigned, so while they run the field still holds
    /// the previously selected test.
    /// </summary>
    public PatientTestListViewItemModel SelectedTest
    {
        set
        {
            // The null check covers the first selection, when there is no previous test whose
            // add-comment flyout would need closing.
            if (_selectedTest != null)
            {
                _selectedTest.IsAddCommentFlyoutOpen = false;
            }

            // Clearing both backing values and raising NewCommentEditValue empties the comment
            // editor whenever the selected test changes.
            NewCommentText = null;
            NewCommentPredefinedCommentId = null;
            RaisePropertyChanged(nameof(NewCommentEditValue));
            SetShowSelectedTestGroupMarker(value);
            SetShowSelectedTestSequenceMarker(value);
            SetShowTestViewer(value);
            _selectedTest = value;
            RaisePropertyChanged(nameof(SetShowSelectedTestGroupMarker));
            RaisePropertyChanged(nameof(SetShowSelectedTestSequenceMarker));
        }
    }

    /// <summary>
    /// Row handle of the focused patient row, which the grid binds two-way.
    /// </summary>
    public int PatientFocusedRowHandle
    {
        get => GetProperty(() => PatientFocusedRowHandle);
        set
        {
            // Once IsReadyToLogoff is set, focus changes from the grid are ignored, so the handle
            // keeps its last value during logoff.
            if (IsReadyToLogoff) return;
            SetProperty(() => PatientFocusedRowHandle, value);
        }
    }

    public int TestFocusedRowHandle
    {
        get => GetProperty(() => TestFocusedRowHandle);
        set => SetProperty(() => TestFocusedRowHandle, value);
    }

    /// <summary>
    /// Computed on each read, with no change notification of its own, so a bound view only
    /// refreshes it when it is raised elsewhere.
    /// </summary>
    public int PatientIncompleteCount
    {
        get
        {
            lock (_syncLock)
            {
                // Counts every entry whose IsPatientComplete is not true, which includes false,
                // null and null entries. For example, entries with true, false and null give 2. A
                // null Data gives 0. The lock keeps the count from running while other code
                // holding _syncLock changes Data.
                return Data?.Count(p => p?.IsPatientComplete != true) ?? 0;
            }
        }
    }

    public bool IsLayoutCustomization
    {
        get => GetProperty(() => IsLayoutCustomization);
        set => SetProperty(() => IsLayoutCustomization, value);
    }

    public bool SaveMasterListLayout
    {
        get => GetProperty(() => SaveMasterListLayout);
        set => SetProperty(() => SaveMasterListLayout, value);
    }

    public bool AllowVerticalSizing
    {
        get => GetProperty(() => AllowVerticalSizing);
        set => SetProperty(() => AllowVerticalSizing, value);
    }

    public bool AllowItemSizing
    {
        get => GetProperty(() => AllowItemSizing);
        set => SetProperty(() => AllowItemSizing, value);
    }

    /// <summary>
    /// These two back NewCommentEditValue. The setter assigns both from the same value, so after a
    /// set at most one of them is non-null.
    /// </summary>
    private string NewCommentText { get; set; }
    private Guid? NewCommentPredefinedCommentId { get; set; }

    public object NewCommentEditValue
    {
        // Prefers the predefined comment whose Guid matches NewCommentPredefinedCommentId and
        // otherwise falls back to the free text. For example, with the id null and the text "ok",
        // no entry matches and "ok" is returned.
        get => (object)PredefinedComments?
            .FirstOrDefault(p => p?.Value == NewCommentPredefinedCommentId) ?? NewCommentText;
        set
        {
            // The editor passes either typed text as a string or a chosen predefined comment as a
            // BindableNameValueObject. Any other value, null included, clears both backing values.
            var textValue = value as string;
            var bindableNameValueObject = value as BindableNameValueObject<string, Guid>;
            // TrimStart(null) removes only leading white space, so "  note " is stored as "note ".
            NewCommentText = textValue?.TrimStart(null);
            NewCommentPredefinedCommentId = bindableNameValueObject?.Value;
            RaisePropertyChanged(nameof(NewCommentEditValue));
        }
    }

    public bool IsWaiting
    {
        get => GetProperty(() => IsWaiting);
        set => SetProperty(() => IsWaiting, value);
    }

    /// <summary>
    /// Maps patient field numbers to display names. Only this class replaces the dictionary.
    /// </summary>
    public Dictionary<PatientFieldNumber, string> FieldNumberNameDictionary
    {
        get => GetProperty(() => FieldNumberNameDictionary);
        private set => SetProperty(() => FieldNumberNameDictionary, value);
    }

    /// <summary>
    /// Report buttons shown in the ribbon, set only from inside this class.
    /// </summary>
    public IEnumerable<RibbonBarButtonItem> ReportTypes
    {
        get => GetProperty(() => ReportTypes);
        private set => SetProperty(() => ReportTypes, value);
    }
    
    /// <summary>
    /// True only when the configured tracking-system signature equals the PRISARIA UK signature.
    /// </summary>
    public bool IsTrackingSystemPrisariaEngland => _configuredTrackingSystemSignature == Signatures.TrackingSystemPrisariaUk;

    /// <summary>
    /// Hosts the test viewer element. SetShowTestViewer is called from the SelectedTest setter.
    /// </summary>
    public FrameworkElement TestViewerHost
    {
        get => GetProperty(() => TestViewerHost);
        private set => SetProperty(() => TestViewerHost, value);
    }

    public FrameworkElement TestSettingsViewerHost
    {
        get => GetProperty(() => TestSettingsViewerHost);
        private set => SetProperty(() => TestSettingsViewerHost, value);
    }

    /// <summary>
    /// Each Show flag below is paired with a result name for one test type. Both are plain stored
    /// values, so whatever code sets them must keep each pair consistent.
    /// </summary>
    public bool ShowAbrOverallTestResult
    {
        get => GetProperty(() => ShowAbrOverallTestResult);
        set => SetProperty(() => ShowAbrOverallTestResult, value);
    }

    public string AbrOverallTestResultName
    {
        get => GetProperty(() => AbrOverallTestResultName);
        set => SetProperty(() => AbrOverallTestResultName, value);
    }

    public bool ShowTeoaeOverallTestResult
    {
        get => GetProperty(() => ShowTeoaeOverallTestResult);
        set => SetProperty(() => ShowTeoaeOverallTestResult, value);
    }

    public string TeoaeOverallTestResultName
    {
        get => GetProperty(() => TeoaeOverallTestResultName);
        set => SetProperty(() => TeoaeOverallTestResultName, value);
    }

    public bool ShowDpoaeOverallTestResult
    {
        get => GetProperty(() => ShowDpoaeOverallTestResult);
        set => SetProperty(() => ShowDpoaeOverallTestResult, value);
    }

    public string DpoaeOverallTestResultName
    {
        get => GetProperty(() => DpoaeOverallTestResultName);
        set => SetProperty(() => DpoaeOverallTestResultName, value);
    }

    public bool ShowAssrOverallTestResult
    {
        get => GetProperty(() => ShowAssrOverallTestResult);
        set => SetProperty(() => ShowAssrOverallTestResult, value);
    }

    public string AssrOverallTestResultName
    {
        get => GetProperty(() => AssrOverallTestResultName);
        set => SetProperty(() => AssrOverallTestResultName, value);
    }

    public bool ShowAepsOverallTestResult
    {
        get => GetProperty(() => ShowAepsOverallTestResult);
        set => SetProperty(() => ShowAepsOverallTestResult, value);
    }

    public string AepsOverallTestResultName
    {
        get => GetProperty(() => AepsOverallTestResultName);
        set => SetProperty(() => AepsOverallTestResultName, value);
    }

    public bool SupportWorkingList
    {
        get => GetProperty(() => SupportWorkingList);
        set => SetProperty(() => SupportWorkingList, value);
    }

    public IEnumerable<ICustomItem> CompactModeFilterItems
    {
        get => GetProperty(() => CompactModeFilterItems);
        set => SetProperty(() => CompactModeFilterItems, value);
    }

    /// <summary>
    /// Constant false, so anything bound to it stays disabled regardless of the user's permissions.
    /// </summary>
    public bool UserHasSavePermission => false;

    /// <summary>
    /// A null permission id means the action is not restricted, and UserHasAddPermission then
    /// returns true without asking the service.
    /// </summary>
    private Guid? UserAddPermission => PatientManagementPermissions.AddPatients;

    /// <summary>
    /// Asks the permission service on every read. A change in permissions is not announced to
    /// bindings.
    /// </summary>
    public bool UserHasAddPermission => UserAddPermission == null || _verifyAccessPermissionService.HasPermission(UserAddPermission.Value);

    private Guid? UserDeletePermission => PatientManagementPermissions.DeletePatients;

    public bool UserHasDeletePermission => UserDeletePermission == null || _verifyAccessPermissionService.HasPermission(UserDeletePermission.Value);

    private Guid? UserDeletePatientsWithoutTestsPermission => PatientManagementPermissions.DeletePatientsWithoutTests;

    /// <summary>
    /// Same pattern as the add and delete checks, applied to deleting patients that have no tests.
    /// </summary>
    public bool UserHasDeletePatientsWithoutTests => UserDeletePatientsWithoutTestsPermission == null || _verifyAccessPermissionService.HasPermission(UserDeletePatientsWithoutTestsPermission.Value);

    /// <summary>
    /// True when the user may delete any patient or at least those without tests. For example,
    /// delete denied and delete-without-tests granted gives true.
    /// </summary>
    public bool UserHasDeleteOrDeleteEmptyPatientsPermission => UserHasDeletePermission || UserHasDeletePatientsWithoutTests;

    /// <summary>
    /// Unlike the checks above, there is no null shortcut here, so the service is always asked.
    /// </summary>
    public bool UserHasLayoutCustomizationPermission => _verifyAccessPermissionService.HasPermission(SystemConfigurationPermissions.EditConfigurationLayout);

    /// <summary>
    /// Looked up on every access rather than cached. The keyed services below are found by the key
    /// string given.
    /// </summary>
    public IMessageBoxService MessageBoxService => GetService<IMessageBoxService>();

    /// <summary>
    /// The key passed to GetService must equal the key the service was registered under.
    /// </summary>
    public IDialogService PatientDemographicsDialogService => GetService<IDialogService>("PatientDemographicsDialog");

    public IWindowService ExternalAlgoTestViewerWindowService => GetService<IWindowService>("ExternalAlgoTestViewerWindow");

    public IWindowService CommentPhotoViewerWindowService => GetService<IWindowService>("CommentPhotoViewerWindowService");

    public ILayoutControlSaveRestoreService LayoutControlSaveRestoreService => GetService<ILayoutControlSaveRestoreService>();

    /// <summary>
    /// The patient grid and the test grid use the same service type, and only the keys
    /// "PatientList" and "TestList" tell them apart.
    /// </summary>
    public IGridControlSaveRestoreService PatientGridControlSaveRestoreService => GetService<IGridControlSaveRestoreService>("PatientList");

    public IGridControlSaveRestoreService TestGridControlSaveRestoreService => GetService<IGridControlSaveRestoreService>("TestList");
}
