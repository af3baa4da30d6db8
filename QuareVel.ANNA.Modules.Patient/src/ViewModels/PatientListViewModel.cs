/*
 * Declares the state of a patient list view model: its commands, its bindable properties and the
 * private fields behind them. Each bindable property is kept in the ViewModelBase property store
 * through GetProperty and SetProperty, so a changed value raises a change notification for the
 * view. Each command is built the first time its property is read and then cached in a nullable
 * backing field, pairing an execute method with an availability check that decides whether the
 * bound control is enabled. The type also takes part in asynchronous view model initialization,
 * logoff preparation and disposal.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Services;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.Services.Contracts.DeviceSynchronizationManagement;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FeatureManagement;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentAssociationManagement.Contracts.Services;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TagManagement.Contracts.Services;
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.TagManagement.Model;
using QuareVel.Timer.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.Services;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using LayoutConfiguration = QuareVel.ANNA.Dto.LayoutConfiguration.PatientListUiLayoutConfiguration;
using QuareVel.ANNA.Dto.LayoutConfiguration;

namespace QuareVel.ANNA.Modules.Patient.ViewModels;

public partial class PatientListViewModel
    : ViewModelBase, IPatientListViewModel, IProvideAsyncViewModelInitialization, IProvidePrepareLogoff, IDisposable
{
    #region Fields

    /// <summary>
    /// Delay in milliseconds, so 500 is half a second.
    /// </summary>
    private const int CurrentPatientTestLoadDelayMs = 500;


















    /// <summary>
    /// Held as an array, so an empty array means there are no providers to ask.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;


    private readonly ISaveAdditionalTagDataService _saveAdditionalTagDataService;










    #endregion

    #region Properties


    /// <summary>
    /// A get-only auto-property can only be assigned in an initializer or a constructor, so this
    /// value stays fixed for the lifetime of the instance.
    /// </summary>
    public bool RibbonControlIsSimplified { get; }

    /// <summary>
    /// Has a public setter, so any holder of the view model can change this flag.
    /// </summary>
    public bool IsReadyToLogoff { get; set; }

    /// <summary>
    /// InstalledUICulture is the UI culture of the operating system installation. It does not
    /// follow changes to the current thread's UI culture.
    /// </summary>
    public CultureInfo SystemCulture => CultureInfo.InstalledUICulture;

    #region Commands

    /// <summary>
    /// Each command property uses ??= to build its command on first read and return that same
    /// instance afterwards. Bindings therefore share one command object, and its CanExecute result
    /// comes from the paired Is...Available method.
    /// </summary>
    public ICommand SearchDataCommand => _searchDataCommand ??= new DelegateCommand(SearchPatient, IsSearchPatientsAvailable);
    public ICommand SaveChangesCommand => _saveChangesCommand ??= new DelegateCommand(SaveChanges, IsSaveChangesAvailable);
    public ICommand CancelChangesCommand => _cancelChangesCommand ??= new DelegateCommand(CancelChanges, IsCancelChangesAvailable);
    public ICommand AddItemCommand => _addItemCommand ??= new DelegateCommand(AddItem, IsAddItemAvailable);
    public ICommand RefreshCommand => _refreshCommand ??= new DelegateCommand(Refresh, IsRefreshAvailable);
    /// <summary>
    /// The generic parameter is the grid's RowDoubleClickEventArgs, so the command expects to be
    /// bound to a grid row double-click and receive that event's arguments.
    /// </summary>
    public ICommand EditItemCommand => _editItemCommand ??= new DelegateCommand<RowDoubleClickEventArgs>(EditItem, IsEditItemAvailable);
    /// <summary>
    /// Receives the clicked list row as a PatientListViewItemModel and passes it to both the
    /// execute method and the availability check.
    /// </summary>
    public ICommand DeletePatientCommand => _deletePatientCommand ??= new DelegateCommand<PatientListViewItemModel>(SwitchPatient, IsDeletePatientAvailable);
    public ICommand DeleteTestCommand => _deleteTestCommand ??= new DelegateCommand<PatientTestListViewItemModel>(Execute_DeleteTest_Command, IsDeleteTestAvailable);
    public ICommand ExportTagDataCommand => _exportTagDataCommand ??= new DelegateCommand<PatientTestTagListItemModel>(ExportTag, IsExportTagAvailable);
    public ICommand StartLayoutCustomizationCommand => _startLayoutCustomizationCommand ??= new DelegateCommand(StartLayoutCustomization, IsStartLayoutCustomizationAvailable);
    public ICommand ResetLayoutCustomizationCommand => _resetLayoutCustomizationCommand ??= new DelegateCommand(ResetLayoutCustomization, IsResetLayoutCustomizationInternalAvailable);

    /// <summary>
    /// Its execute action is an empty lambda, so invoking the command does nothing. Its only effect
    /// is the enabled state reported by the availability check.
    /// </summary>
    public ICommand EnablePrintReportPrintPreviewCommand => _enablePrintReportPrintPreviewCommand ??= new DelegateCommand(() => { }, IsEnablePrintReportPrintPreviewAvailable);

    /// <summary>
    /// Takes a Guid parameter and runs the Task-returning OpenReportPrintPreview through
    /// AsyncCommand.
    /// </summary>
    public ICommand OpenReportPrintPreviewCommand => _openReportPrintPreviewCommand ??= new AsyncCommand<Guid>(OpenReportPrintPreview, IsOpenReportPrintPreviewAvailable);

    /// <summary>
    /// Acts on the PatientListViewItemModel passed from the row.
    /// </summary>
    public ICommand ToggleIsPatientOnWorklistCommand => _toggleIsPatientOnWorklistCommand ??= new DelegateCommand<PatientListViewItemModel>(ToggleIsPatientOnWorkingList, IsToggleIsPatientOnWorklistAvailable);

    public ICommand ChangePatientSelectionCommand => _changePatientSelectionCommand ??= new DelegateCommand<PatientListViewItemModel>(ChangePatientSelection, IsChangePatientSelectionAvailable);

    public ICommand AddTestCommentCommand => _addTestCommentCommand ??= new DelegateCommand<PatientTestListViewItemModel>(AddTestComment, IsAddTestCommentAvailable);
    public ICommand SaveAddTestCommentCommand => _saveAddTestCommentCommand ??= new DelegateCommand(AddTestComment, IsSaveAddTestCommentAvailable);
    public ICommand CancelAddTestCommentCommand => _cancelAddTestCommentCommand ??= new DelegateCommand(CancelAddTestComment, IsCancelAddTestCommentAvailable);
    public ICommand DeleteTestCommentCommand => _deleteTestCommentCommand ??= new DelegateCommand<PatientTestCommentListItemModel>(Execute_DeleteTestComment_Command, IsDeleteTestCommentAvailable);

    public ICommand OpenTestViewerDialogCommand => _openTestViewerDialogCommand ??= new DelegateCommand(OpenTestViewerDialog, IsOpenTestViewerDialogAvailable);
    public ICommand OpenCommentPhotoWindowCommand => _openCommentPhotoWindowCommand ??= new DelegateCommand<RowDoubleClickEventArgs>(OpenCommentPhotoWindow, IsOpenCommentPhotoWindowAvailable);

    #endregion

    /// <summary>
    /// Patient rows shown in the list. The private setter means only this class can replace the
    /// collection.
    /// </summary>
    public ObservableCollection<PatientListViewItemModel>? Data
    {
        get => GetProperty(() => Data);
        private set
        {
            // SetProperty raises a change notification only when the new reference differs from
            // the stored one.
            SetProperty(() => Data, value);
            // PatientIncompleteCount is announced here so bindings re-read it whenever the whole
            // collection is replaced. Adding or removing items inside the existing
            // ObservableCollection does not pass through this setter, so it does not raise this
            // notification.
            RaisePropertiesChanged(nameof(PatientIncompleteCount));
        }
    }

    /// <summary>
    /// Replaced only from inside the class. The view observes item changes through the
    /// ObservableCollection notifications.
    /// </summary>
    public ObservableCollection<PatientTestListViewItemModel>? ExpandedTests
    {
        get => GetProperty(() => ExpandedTests);
        private set => SetProperty(() => ExpandedTests, value);
    }

    /// <summary>
    /// Collection view over the patient rows. It can only be assigned from inside the class.
    /// </summary>
    public ICollectionView? PatientDataCollectionView
    {
        get => GetProperty(() => PatientDataCollectionView);
        private set => SetProperty(() => PatientDataCollectionView, value);
    }

    /// <summary>
    /// Name and id pairs for predefined comments, with a Guid as the value.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, Guid>>? PredefinedComments
    {
        get => GetProperty(() => PredefinedComments);
        private set => SetProperty(() => PredefinedComments, value);
    }

    /// <summary>
    /// Reported progress. Only this class can set it.
    /// </summary>
    public double ProgressValue
    {
        get => GetProperty(() => ProgressValue);
        private set => SetProperty(() => ProgressValue, value);
    }

    /// <summary>
    /// Public setter so the search text box can write the typed text back through two-way binding.
    /// </summary>
    public string SearchPatientString
    {
        get => GetProperty(() => SearchPatientString);
        set => SetProperty(() => SearchPatientString, value);
    }

    /// <summary>
    /// Search text for the test list. It has a public setter for two-way binding, like the patient
    /// search text.
    /// </summary>
    public string SearchTestString
    {
        get => GetProperty(() => SearchTestString);
        set => SetProperty(() => SearchTestString, value);
    }

    /// <summary>
    /// Name and value pairs for the reasons a patient is removed from the work list.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, PatientToDoListRemovalReason>>? PatientOnWorkListRemovalReasons
    {
        get => GetProperty(() => PatientOnWorkListRemovalReasons);
        set => SetProperty(() => PatientOnWorkListRemovalReasons, value);
    }

    /// <summary>
    /// Name and value pairs for the DataLoadOption values offered as patient search options.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, DataLoadOption>>? PatientSearchOptions
    {
        get => GetProperty(() => PatientSearchOptions);
        private set => SetProperty(() => PatientSearchOptions, value);
    }

    /// <summary>
    /// Nullable, so null means no search option is currently selected.
    /// </summary>
    public DataLoadOption? SelectedSearchOption
    {
        get => GetProperty(() => SelectedSearchOption);
        set => SetProperty(() => SelectedSearchOption, value);
    }

    /// <summary>
    /// Name and value pairs over AudiologyTestResult, offered as advanced search choices.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, AudiologyTestResult>>? AdvancedSearchTestResultOptions
    {
        get => GetProperty(() => AdvancedSearchTestResultOptions);
        private set => SetProperty(() => AdvancedSearchTestResultOptions, value);
    }

    private MedicalRecordTypes _medicalRecordType;

    /// <summary>
    /// Null until predefined comment translations are assigned.
    /// </summary>
    private IEnumerable<DtoPredefinedCommentTranslations>? _predefinedCommentList;

    /// <summary>
    /// Null until predefined tags are assigned.
    /// </summary>
    private IEnumerable<PredefinedTag>? _predefinedTagList;


    /// <summary>
    /// Records whether the layout has been initialized.
    /// </summary>
    private bool _isLayoutInitialized;

    /// <summary>
    /// Records whether the instance has already been disposed.
    /// </summary>
    private bool _isDisposed;


    /// <summary>
    /// Null until the data confirmation system configuration has been obtained.
    /// </summary>
    private DataConfirmationSystemConfiguration? _dataConfirmationSystemConfiguration;

    /// <summary>
    /// Null until a UI layout configuration has been assigned.
    /// </summary>
    private PatientListUiLayoutConfiguration? _uiLayoutConfiguration;

    /// <summary>
    /// Nullable, so no watchdog exists until one is assigned.
    /// </summary>
    private IWatchdogService? _currentPatientTestLoadWatchDogTimer;
    /// <summary>
    /// Null until the system language has been assigned.
    /// </summary>
    private string? _systemLanguage;

    /// <summary>
    /// Records whether loading is running in the background.
    /// </summary>
    private bool _isLoadingInBackground;

    #region Commands

    /// <summary>
    /// Command backing fields. Each stays null until its public command property is first read, and
    /// is then assigned once by ??=.
    /// </summary>
    private ICommand? _searchDataCommand;
    private ICommand? _saveChangesCommand;
    private ICommand? _cancelChangesCommand;
    private ICommand? _addItemCommand;
    private ICommand? _refreshCommand;
    private ICommand? _editItemCommand;
    private ICommand? _deletePatientCommand;
    private ICommand? _deleteTestCommand;
    private ICommand? _exportTagDataCommand;
    private ICommand? _startLayoutCustomizationCommand;
    private ICommand? _resetLayoutCustomizationCommand;

    private ICommand? _enablePrintReportPrintPreviewCommand;
    private ICommand? _openReportPrintPreviewCommand;

    private ICommand? _toggleIsPatientOnWorklistCommand;

    private ICommand? _changePatientSelectionCommand;

    private ICommand? _addTestCommentCommand;
    private ICommand? _saveAddTestCommentCommand;
    private ICommand? _cancelAddTestCommentCommand;
    private ICommand? _deleteTestCommentCommand;

    private ICommand? _openTestViewerDialogCommand;

    private ICommand? _openCommentPhotoWindowCommand;

    /// <summary>
    /// The currently selected test row, or null when none is selected.
    /// </summary>
    private PatientTestListViewItemModel? _selectedTest;

    #endregion

    #endregion
}
