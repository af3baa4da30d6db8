/*
 * Drives a patient demographics dialog: it loads a patient into SelectedItem, lets the user edit
 * it, comment on it and assess its risks, and saves it. It also lets permitted users rearrange the
 * form and grid layouts and persist them. The constructor stores the injected services, picks the
 * fields view from the tracking configuration and fills the fixed combo box lists, and Initialize
 * then starts asynchronous initialisation with a fresh cancellation token. Commands are created on
 * first use, and their CanExecute checks read SelectedItem, IsLayoutCustomization and the user's
 * permissions. Saving, whether from the Save command or from the close prompt, runs through
 * SaveAsync, which either persists the layout configuration or turns the item into a
 * DtoPatientInformation, sends it to the add or update service, runs comment and risk indicator
 * evaluation and writes the ids back before committing the item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using DevExpress.Data.Mask;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PatientManagement;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.Dto.RiskIndicatorManagement;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.Internationalization;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.ContactTypes;
using QuareVel.PatientManagement.Contracts.Services.DtoPatientInfos;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations.Tracking;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Contracts.Services.NurseryTypes;
using QuareVel.PatientManagement.Contracts.Services.PatientComment;
using QuareVel.PatientManagement.Contracts.Services.PatientScreeningInformation;
using QuareVel.PatientManagement.Contracts.Services.RaceType;
using QuareVel.PatientManagement.Model;
using QuareVel.PatientManagement.Model.FieldConfigurations;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.RiskIndicatorManagement.Contracts.Services;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
    public partial class PatientDemographicsViewModel
            : ViewModelBase,
                IPatientDemographicsViewModel
                , ICustomDialogViewModel<Guid?>
                , IProvideViewModelParameterService<Guid?>
                , IProvideViewModelInitialization
                , IProvideAsyncViewModelInitialization
    {
        #region Events

        /// <summary>
        /// Raised by ClosingDialog once the close prompts are handled, including when No or Cancel
        /// has cancelled the closing, so subscribers are not told whether the dialog actually
        /// closed.
        /// </summary>
        public event EventHandler<EventArgs> FinishedClosing;

        #endregion

        #region Fields
        
        /// <summary>
        /// Created in the constructor from the log factory. In this class it is written to by the
        /// general exception handler of SaveAsync.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Each injected service in this block is null-checked in the constructor, which throws
        /// ArgumentNullException for a missing one. Being readonly, each keeps the instance given
        /// at construction.
        /// </summary>
        private readonly ILoadDtoContactTypeService _loadContactTypeService;
        private readonly ILoadUserListService _loadUserListService;
        private readonly ILoadRaceTypeListService _loadRaceTypeListService;
        private readonly ILoadNurseryTypeService _loadNurseryTypesService;
        private readonly ILoadFacilityListService _loadFacilitiesService;
        private readonly ILoadRiskIndicatorListService _loadRiskIndicatorListService;
        private readonly ILoadPredefinedCommentListService _loadPredefinedCommentListService;
        private readonly ILoadDtoPatientInformationService _loadDtoPatientInformationService;
        private readonly ILoadTrackingPatientFieldConfigurationSetService _loadTrackingPatientFieldConfigurationSetService;
        private readonly IFormatAddressDataService _formatAddressDataService;
        private readonly IExtractUserInformationService _extractUserInformationService;
        private readonly IProvideApplicationCountryListService _applicationCountryListService;
        private readonly IProvideLanguageListService _applicationLanguageListService;
        private readonly ISaveDtoPatientInformationService _saveDtoPatientInformationService;
        private readonly IEvaluateOverallPatientCommentService _evaluateOverallPatientCommentService;
        private readonly IEvaluateOverallPatientRiskIndicatorService _evaluateOverallPatientRiskIndicatorService;
        /// <summary>
        /// Builds the screening information that SaveAsync passes, together with the patient DTO,
        /// to the add service when the item is new.
        /// </summary>
        private readonly IProvidePatientScreeningInformationFactoryService _createPatientScreeningInformationService;
        /// <summary>
        /// Used instead of _saveDtoPatientInformationService whenever the item reports IsNew.
        /// </summary>
        private readonly IAddPatientWithScreeningInformationService _saveDtoNewPatientWithScreeningInformationService;

        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        /// <summary>
        /// One instance is reused for every photo opened. OpenCommentPhotoWindow overwrites its
        /// ViewModelParameter with the photo bytes before showing it.
        /// </summary>
        private readonly ICommentPhotoViewModel _commentPhotoViewModel;
        /// <summary>
        /// GetMessageTextOrDefault searches this array in order, and the first provider whose
        /// category matches the patient management category supplies the message texts. With two
        /// matching providers, the later one is never asked.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviderServices;

        /// <summary>
        /// The layout load and save services work on the same
        /// PatientDemographicsUiLayoutConfiguration type. SaveAsync and ResetLayoutCustomization
        /// call the save service with the object held in _uiLayoutConfiguration.
        /// </summary>
        private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
        private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _loadMedicalRecordNumberConfigurationService;
        private readonly ILoadConfigurationService<DataConfirmationSystemConfiguration> _loadDataConfirmationSystemConfigurationService;
        private readonly ILoadConfigurationService<PatientDemographicsUiLayoutConfiguration> _loadPatientDemographicsUiLayoutConfigurationService;
        private readonly ISaveConfigurationService<PatientDemographicsUiLayoutConfiguration> _savePatientDemographicsUiLayoutConfigurationService;
        
        /// <summary>
        /// The one layout configuration object this view model edits. SaveAsync writes the current
        /// layouts into it, ResetLayoutCustomization clears its three customised buffers, and
        /// CancelChanges restores from them. All of them use this same instance, so a buffer
        /// cleared by a reset stays cleared for a later cancel in the same dialog.
        /// </summary>
        private PatientDemographicsUiLayoutConfiguration _uiLayoutConfiguration;
        /// <summary>
        /// SaveAsync reads SaveConfirmation and UpdateWarning from it. Both flags are compared with
        /// == true, so a null flag acts like false: there is no confirmation before saving and no
        /// success message after.
        /// </summary>
        private DataConfirmationSystemConfiguration _confirmationSystemConfiguration;

        private readonly ITypeResolverService _typeResolverService;
        private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;

        /// <summary>
        /// Snapshot of the authenticated user, taken in the constructor. Its UserId is stamped on
        /// saved comments and its full name on new comments, and a change of login after
        /// construction is not seen here.
        /// </summary>
        private readonly AuthenticationUserInformation _currentUser;

        private bool _isLayoutInitialized;
        /// <summary>
        /// Factory layout buffers. ResetLayoutCustomization falls back to them, and so does
        /// CancelChanges when no customised layout is stored. A null or zero-length buffer is
        /// treated as absent, and that control keeps its current layout.
        /// </summary>
        private byte[] _uiFactoryFormLayout;
        private byte[] _uiFactoryRiskIndicatorGridLayout;
        private byte[] _uiFactoryCommentGridLayout;
        /// <summary>
        /// Source of the token for the latest initialisation or save. SaveAsync passes this token
        /// to Task.Delay and to the save and evaluation services, so a cancelled token stops the
        /// save at its next await.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Template for the medical record number input. CustomMask reads it on every edit, so a
        /// new template takes effect with the next keystroke.
        /// </summary>
        private string _mrnMaskTemplate;

        #endregion
        
        #region ViewModelProperties

        /// <summary>
        /// Holds a patient id, or null for a new patient. Besides its public setter, SaveAsync
        /// writes it after a successful save, so a dialog opened for a new patient ends up holding
        /// the new id.
        /// </summary>
        public Guid? ViewModelParameter { get; set; }

        /// <summary>
        /// Set once in the constructor from the system configuration capabilities. It has no
        /// setter, so it stays fixed for the dialog's lifetime.
        /// </summary>
        public bool RibbonControlIsSimplified { get; }

        /// <summary>
        /// Chosen in the constructor: either the view registered for the tracking configuration id
        /// or the factory default view.
        /// </summary>
        public IFieldsViewProvider FieldsView
        {
            get => GetProperty<IFieldsViewProvider>(() => FieldsView);
            set => SetProperty(() => FieldsView, value);
        }

        /// <summary>
        /// True while a patient save is running. SaveAsync sets it only after the confirmation
        /// prompt, clears it before showing results, and clears it again in each exception handler
        /// and in finally, so a failure does not leave the dialog busy.
        /// </summary>
        public bool IsBusy
        {
            get => GetProperty<bool>(() => IsBusy);
            set => SetProperty(() => IsBusy, value);
        }
        
        /// <summary>
        /// The layout editing mode. StartLayoutCustomization turns it on and
        /// FinalizeLayoutCustomization turns it off. While it is on, Save and Cancel act on the
        /// layouts only, and both are available even when the patient item has no changes.
        /// </summary>
        public bool IsLayoutCustomization
        {
            get => GetProperty<bool>(() => IsLayoutCustomization);
            set => SetProperty(() => IsLayoutCustomization, value);
        }

        /// <summary>
        /// Defaults to true in the constructor. The layout branch of SaveAsync reads it, and when
        /// it is false the stored grid layouts are cleared instead of captured.
        /// </summary>
        public bool SaveMasterListLayout
        {
            get => GetProperty<bool>(() => SaveMasterListLayout);
            set => SetProperty(() => SaveMasterListLayout, value);
        }

        #endregion
        
        #region ModelProperties

        /// <summary>
        /// The medical record number mask and its type have private setters, so the view can bind
        /// to them but cannot change them.
        /// </summary>
        public string MedicalRecordNumberMask
        {
            get => GetProperty<string>(() => MedicalRecordNumberMask);
            private set => SetProperty(() => MedicalRecordNumberMask, value);
        }

        /// <summary>
        /// Maps field numbers to display names. Because the setter is private, only this class can
        /// replace the dictionary.
        /// </summary>
        public Dictionary<PatientFieldNumber, string> FieldNumberNameDictionary
        {
            get => GetProperty<Dictionary<PatientFieldNumber, string>>(() => FieldNumberNameDictionary);
            private set => SetProperty(() => FieldNumberNameDictionary, value);
        }

        public MedicalRecordNumberTypeMaskType MedicalRecordNumberMaskType
        {
            get => GetProperty<MedicalRecordNumberTypeMaskType>(() => MedicalRecordNumberMaskType);
            private set => SetProperty(() => MedicalRecordNumberMaskType, value);
        }
        
        /// <summary>
        /// The patient item being edited, null until one is loaded. Most CanExecute checks return
        /// false while it is null, and the command handlers call it through ?. so that they do
        /// nothing without an item.
        /// </summary>
        public PatientDemographicsViewItemModel SelectedItem
        {
            get => GetProperty<PatientDemographicsViewItemModel>(() => SelectedItem);
            set => SetProperty(() => SelectedItem, value);
        }

        /// <summary>
        /// Pairs of translated country name and two-letter code. The code is the stored value.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, string>> Countries
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => Countries);
            private set => SetProperty(() => Countries, value);
        }

        /// <summary>
        /// Pairs of translated language name and the language's Part1 code.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, string>> Languages
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => Languages);
            private set => SetProperty(() => Languages, value);
        }

        /// <summary>
        /// Name and value carry the same number, so the selected number itself is what gets stored.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, int>> GestationalAges
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, int>>>(() => GestationalAges);
            private set => SetProperty(() => GestationalAges, value);
        }

        /// <summary>
        /// Holds only true and false entries, so a null value on the item matches neither entry.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, bool?>> AudiologyReferrals
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, bool?>>>(() => AudiologyReferrals);
            private set => SetProperty(() => AudiologyReferrals, value);
        }
        /// <summary>
        /// Three entries, in this order: female, male and indeterminate.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Gender>> Genders
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, Gender>>>(() => Genders);
            private set => SetProperty(() => Genders, value);
        }
        
        public IEnumerable<BindableNameValueObject<string, NicuStatus>> NicuStates
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, NicuStatus>>>(() => NicuStates);
            private set => SetProperty(() => NicuStates, value);
        }
        
        public IEnumerable<BindableNameValueObject<string, PatientProtocol>> PatientProtocols
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, PatientProtocol>>>(() => PatientProtocols);
            private set => SetProperty(() => PatientProtocols, value);
        }
        
        /// <summary>
        /// Two entries: None and Full.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, ConsentStatus>> ConsentStates
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, ConsentStatus>>>(() => ConsentStates);
            private set => SetProperty(() => ConsentStates, value);
        }

        /// <summary>
        /// The element type allows null, but every entry has a concrete value: Yes, No or Unknown.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, ScreeningConsentType?>> ScreeningConsents
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, ScreeningConsentType?>>>(() => ScreeningConsents);
            private set => SetProperty(() => ScreeningConsents, value);
        }

        /// <summary>
        /// Three levels: no tracking, simple tracking and full tracking.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, TrackingConsentType>> TrackingConsents
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, TrackingConsentType>>>(() => TrackingConsents);
            private set => SetProperty(() => TrackingConsents, value);
        }

        /// <summary>
        /// Race types keyed by Guid. Unlike the fixed lists, InitializeFixedComboBox does not set
        /// this one, nor NurseryTypes or Facilities.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Guid>> RaceTypes
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, Guid>>>(() => RaceTypes);
            private set => SetProperty(() => RaceTypes, value);
        }

        public IEnumerable<BindableNameValueObject<string, Ethnicity>> Ethnicities
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, Ethnicity>>>(() => Ethnicities);
            private set => SetProperty(() => Ethnicities, value);
        }

        public IEnumerable<BindableNameValueObject<string, EducationLevel>> EducationLevels
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, EducationLevel>>>(() => EducationLevels);
            private set => SetProperty(() => EducationLevels, value);
        }
        
        public IEnumerable<BindableNameValueObject<string, Guid>> NurseryTypes
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, Guid>>>(() => NurseryTypes);
            private set => SetProperty(() => NurseryTypes, value);
        }

        public IEnumerable<BindableNameValueObject<string, Guid>> Facilities
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, Guid>>>(() => Facilities);
            private set => SetProperty(() => Facilities, value);
        }

        /// <summary>
        /// The stored value is a single letter code, not the translated name.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, string>> BirthOrders
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => BirthOrders);
            private set => SetProperty(() => BirthOrders, value);
        }
        
        /// <summary>
        /// The values are plain booleans, with No listed first.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, bool>> PublicHealthServicesRejectedValues
        {
            get => GetProperty<IEnumerable<BindableNameValueObject<string, bool>>>(() => PublicHealthServicesRejectedValues);
            private set => SetProperty(() => PublicHealthServicesRejectedValues, value);
        }

        /// <summary>
        /// InstalledUICulture is the UI culture of the installed operating system, not the current
        /// thread's UI culture, so a language chosen inside the application does not change it.
        /// </summary>
        public CultureInfo SystemCulture => CultureInfo.InstalledUICulture;

        /// <summary>
        /// Creating a patient, when there is no parameter, needs AddPatients. Editing an existing
        /// one needs EditPatients. Save changes the parameter to the saved id, so the required
        /// permission changes too.
        /// </summary>
        public bool UserHasSavePermission
        {
            get
            {
                // Evaluated on every read, so each CanExecute query that uses it asks the
                // permission service again.
                if (!ViewModelParameter.HasValue)
                {
                    return _verifyAccessPermissionService.HasPermission(PatientManagementPermissions.AddPatients);
                }
                else
                {
                    return _verifyAccessPermissionService.HasPermission(PatientManagementPermissions.EditPatients);
                }               
            }
        }
        
        /// <summary>
        /// Like UserHasSavePermission, this asks the permission service on every read.
        /// </summary>
        public bool UserHasLayoutCustomizationPermission => _verifyAccessPermissionService.HasPermission(PatientManagementPermissions.EditPatientDemographicsLayout);
        
        #endregion
        
        #region Services

        /// <summary>
        /// Each access looks the service up through ViewModelBase, so a service is found only when
        /// the view has registered it. Call sites that use ?. then skip the action.
        /// </summary>
        public IMessageBoxService MessageBoxService => GetService<IMessageBoxService>();

        /// <summary>
        /// Looked up by key, as are the two grid services below. The view must register them under
        /// exactly "CommentPhotoViewerWindowService", "RiskIndicatorList" and "CommentList".
        /// </summary>
        public IWindowService CommentPhotoViewerWindowService => GetService<IWindowService>("CommentPhotoViewerWindowService");

        public ILayoutControlSaveRestoreService LayoutControlSaveRestoreService => GetService<ILayoutControlSaveRestoreService>();

        public IGridControlSaveRestoreService RiskIndicatorGridControlSaveRestoreService => GetService<IGridControlSaveRestoreService>("RiskIndicatorList");

        public IGridControlSaveRestoreService CommentGridControlSaveRestoreService => GetService<IGridControlSaveRestoreService>("CommentList");
        
        #endregion
        
        #region Commands

        /// <summary>
        /// Each command is created on first access and cached in the backing fields at the end of
        /// the class. The predicate passed with it is what the view's CanExecute queries call.
        /// </summary>
        public ICommand ClosingDialogCommand => _closingDialogCommand ?? (_closingDialogCommand = new DelegateCommand<CancelEventArgs>(ClosingDialog));

        public ICommand StartLayoutCustomizationCommand => _startLayoutCustomizationCommand ?? (_startLayoutCustomizationCommand = new DelegateCommand(StartLayoutCustomization, IsStartLayoutCustomizationAvailable));

        public ICommand ResetLayoutCustomizationCommand => _resetLayoutCustomizationCommand ?? (_resetLayoutCustomizationCommand = new DelegateCommand(ResetLayoutCustomization, IsResetLayoutCustomizationAvailable));

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new DelegateCommand(Save, IsSaveAvailable));
        
        public ICommand CancelChangesCommand => _cancelChangesCommand ?? (_cancelChangesCommand = new DelegateCommand(CancelChanges, IsCancelChangesAvailable));
        
        public ICommand SetUnknownRisksToNoCommand => _setUnknownRisksToNoCommand ?? (_setUnknownRisksToNoCommand = new DelegateCommand(SetUnknownRisksToNo, IsSetUnknownRisksToNoAvailable));

        public ICommand AddCommentCommand => _addCommentCommand ?? (_addCommentCommand = new DelegateCommand(AddComment, IsAddCommentAvailable));

        /// <summary>
        /// A typed command: the command parameter is converted to the given row model or event args
        /// type, so the view has to pass that type.
        /// </summary>
        public ICommand DeleteCommentCommand => _deleteCommentCommand ?? (_deleteCommentCommand = new DelegateCommand<PatientDemographicsComment>(DeleteComment, IsDeleteCommentAvailable));

        public ICommand ToggleRiskAssignCommand => _toggleRiskAssignCommand ?? (_toggleRiskAssignCommand = new DelegateCommand<PatientDemographicsRiskIndicator>(ToggleRiskAssign, IsToggleRiskAssignAvailable));

        /// <summary>
        /// Receives the grid's row double click arguments. Both the predicate and the handler
        /// resolve the clicked row from them.
        /// </summary>
        public ICommand OpenCommentPhotoWindowCommand => _openCommentPhotoWindowCommand ?? (_openCommentPhotoWindowCommand = new DelegateCommand<RowDoubleClickEventArgs>(OpenCommentPhotoWindow, IsOpenCommentPhotoWindowAvailable));

        /// <summary>
        /// Bound to the medical record number editor's custom mask event. Its predicate always
        /// allows it, so CustomMask alone decides what input to accept.
        /// </summary>
        public ICommand OnCustomMaskCommand => _onCustomMaskCommand ?? (_onCustomMaskCommand = new DelegateCommand<CustomMaskEventArgs>(CustomMask, IsCustomMaskAvailable));
        
        #endregion
        #region Constructors

        /// <summary>
        /// Stores the injected services, then does the construction-time setup in this order:
        /// logger, current user, fields view, ribbon mode, SaveMasterListLayout and the fixed combo
        /// box lists. Each null dependency checked here fails with ArgumentNullException.
        /// </summary>
        public PatientDemographicsViewModel(
            ILogFactoryService logFactoryService,
            IUserManagementSystemInformationService userManagementSystemInformationService,
            ITypeResolverService typeResolverService,
            IVerifyAccessPermissionService verifyAccessPermissionService,

            ILoadDtoContactTypeService loadContactTypeService,
            ILoadUserListService loadUserListService,
            ILoadRaceTypeListService loadRaceTypeListService,
            ILoadNurseryTypeService loadNurseryTypesService,
            ILoadFacilityListService loadFacilitiesService,
            ILoadRiskIndicatorListService loadRiskIndicatorListService,
            ILoadPredefinedCommentListService loadPredefinedCommentListService,
            ILoadDtoPatientInformationService loadDtoPatientInformationService,
            ILoadTrackingPatientFieldConfigurationSetService loadTrackingPatientFieldConfigurationSetService,
            IProvidePatientScreeningInformationFactoryService createPatientScreeningInformationService,

            IFormatAddressDataService formatAddressDataService,
            IExtractUserInformationService extractUserInformationService,
            IProvideApplicationCountryListService applicationCountryListService,
            IProvideLanguageListService applicationLanguageListService,

            ISaveDtoPatientInformationService saveDtoPatientInformationService,
            IAddPatientWithScreeningInformationService saveDtoNewPatientWithScreeningInformationService,

            IEvaluateOverallPatientCommentService evaluateOverallPatientCommentService,
            IEvaluateOverallPatientRiskIndicatorService evaluateOverallPatientRiskIndicatorService,

            IProvideDateTimeInformation dateTimeInformationService,
            ICommentPhotoViewModel commentPhotoViewModel,
            IApplicationSystemInformationService applicationSystemInformationService,

            IProvideMessageIdInformationService[] messageInformationProviderServices,

            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
            ILoadConfigurationService<MedicalRecordNumberConfiguration> loadMedicalRecordNumberConfigurationService,
            ILoadConfigurationService<DataConfirmationSystemConfiguration>
                loadDataConfirmationSystemConfigurationService,
            ILoadConfigurationService<PatientDemographicsUiLayoutConfiguration>
                loadPatientDemographicsUiLayoutConfigurationService,
            ISaveConfigurationService<PatientDemographicsUiLayoutConfiguration>
                savePatientDemographicsUiLayoutConfigurationService)
        {
            // These three services are used only inside the constructor, so they are checked here
            // but not kept in fields.
            if (userManagementSystemInformationService == null) throw new ArgumentNullException(nameof(userManagementSystemInformationService));

            if (loadTrackingSystemConfigurationService == null)
            {
                throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));
            }

            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _verifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));

            _loadContactTypeService = loadContactTypeService ?? throw new ArgumentNullException(nameof(loadContactTypeService));
            _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
            _loadRaceTypeListService = loadRaceTypeListService ?? throw new ArgumentNullException(nameof(loadRaceTypeListService));
            _loadNurseryTypesService = loadNurseryTypesService ?? throw new ArgumentNullException(nameof(loadNurseryTypesService));
            _loadFacilitiesService = loadFacilitiesService ?? throw new ArgumentNullException(nameof(loadFacilitiesService));

            _loadRiskIndicatorListService = loadRiskIndicatorListService ?? throw new ArgumentNullException(nameof(loadRiskIndicatorListService));
            _loadPredefinedCommentListService = loadPredefinedCommentListService ?? throw new ArgumentNullException(nameof(loadPredefinedCommentListService));

            _loadDtoPatientInformationService = loadDtoPatientInformationService ?? throw new ArgumentNullException(nameof(loadDtoPatientInformationService));
            _loadTrackingPatientFieldConfigurationSetService = loadTrackingPatientFieldConfigurationSetService ?? throw new ArgumentNullException(nameof(loadTrackingPatientFieldConfigurationSetService));
            _createPatientScreeningInformationService = createPatientScreeningInformationService ?? throw new ArgumentNullException(nameof(createPatientScreeningInformationService));
            _formatAddressDataService = formatAddressDataService ?? throw new ArgumentNullException(nameof(formatAddressDataService));
            _extractUserInformationService = extractUserInformationService ?? throw new ArgumentNullException(nameof(extractUserInformationService));

            _applicationCountryListService = applicationCountryListService ?? throw new ArgumentNullException(nameof(applicationCountryListService));
            _applicationLanguageListService = applicationLanguageListService ?? throw new ArgumentNullException(nameof(applicationLanguageListService));

            _saveDtoPatientInformationService = saveDtoPatientInformationService ?? throw new ArgumentNullException(nameof(saveDtoPatientInformationService));
            _saveDtoNewPatientWithScreeningInformationService = saveDtoNewPatientWithScreeningInformationService ?? throw new ArgumentNullException(nameof(saveDtoNewPatientWithScreeningInformationService));

            _evaluateOverallPatientCommentService = evaluateOverallPatientCommentService ?? throw new ArgumentNullException(nameof(evaluateOverallPatientCommentService));
            _evaluateOverallPatientRiskIndicatorService = evaluateOverallPatientRiskIndicatorService ?? throw new ArgumentNullException(nameof(evaluateOverallPatientRiskIndicatorService));

            _commentPhotoViewModel = commentPhotoViewModel ?? throw new ArgumentNullException(nameof(commentPhotoViewModel));

            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            // The array must exist but may be empty. In that case GetMessageTextOrDefault finds no
            // provider and returns the default text.
            _messageInformationProviderServices =  messageInformationProviderServices ?? throw new ArgumentNullException(nameof(messageInformationProviderServices));

            _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
            _loadMedicalRecordNumberConfigurationService = loadMedicalRecordNumberConfigurationService ?? throw new ArgumentNullException(nameof(loadMedicalRecordNumberConfigurationService));
            _loadDataConfirmationSystemConfigurationService = loadDataConfirmationSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadDataConfirmationSystemConfigurationService));
            _loadPatientDemographicsUiLayoutConfigurationService = loadPatientDemographicsUiLayoutConfigurationService ?? throw new ArgumentNullException(nameof(loadPatientDemographicsUiLayoutConfigurationService));
            _savePatientDemographicsUiLayoutConfigurationService = savePatientDemographicsUiLayoutConfigurationService ?? throw new ArgumentNullException(nameof(savePatientDemographicsUiLayoutConfigurationService));

            _logger = logFactoryService.Create(Models.Constants.LoggerName);

            _currentUser = userManagementSystemInformationService.AuthenticationUserInformation;
            
            // The tracking configuration picks the fields view. When its id has no registered
            // view, or there is no id, the factory default view is used.
            var tackingSystemConfiguration = loadTrackingSystemConfigurationService.Load();
            
            // Set Deault View
            if (tackingSystemConfiguration.TrackingSystemConfigurationId.HasValue
                && typeResolverService.IsResolvable<IFieldsViewProvider>(tackingSystemConfiguration
                    .TrackingSystemConfigurationId.Value))
            {
                // Resolved by the configuration id, which IsResolvable has just confirmed has a
                // registration.
                FieldsView = typeResolverService.Resolve<IFieldsViewProvider>(tackingSystemConfiguration
                    .TrackingSystemConfigurationId.Value);
            }
            else
            {
                FieldsView = typeResolverService.Resolve<IFieldsViewProvider>(Signatures.FactoryDefaultSettings);
            }

            // Grid layouts are saved along with the form layout by default.
            SaveMasterListLayout = true;

            var systemInformation = applicationSystemInformationService.Get();
            RibbonControlIsSimplified = systemInformation.SystemConfigurationCapabilities.UseSimplifiedRibbon;
            
            // The fixed combo box lists are built once here, and the country and language names
            // are ordered by their translated names.
            InitializeFixedComboBox();
        }
        #endregion

        #region ViewModelBase Members

        /// <summary>
        /// Each initialisation, save or close-save replaces _cancellationTokenSource, so a token
        /// only belongs to the operation that created it.
        /// </summary>
        public async void Initialize(object parameter)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _cancellationTokenSource.Token;
            // Because the method is async void, the caller gets control back at the first await
            // that does not complete at once and cannot wait for initialisation to finish.
            await InitializeAsync(parameter, cancellationToken);
        }
        
        #endregion

        /// <summary>
        /// Layout editing can start only with a loaded item and the layout permission, and only
        /// when it is not already running.
        /// </summary>
        protected virtual bool IsStartLayoutCustomizationAvailable()
        {
            if (SelectedItem == null) return false;
            return UserHasLayoutCustomizationPermission && !IsLayoutCustomization;
        }

        /// <summary>
        /// Needs only the mode flag, because entering the mode already required the layout
        /// permission.
        /// </summary>
        protected virtual bool IsResetLayoutCustomizationAvailable()
        {
            return IsLayoutCustomization;
        }

        private bool IsSaveAvailable()
        {
            // For example, an item with IsChanged true but a non-empty Error cannot be saved. The
            // exception is layout mode with the layout permission, where Save stores only the
            // layout and the patient edits stay pending.
            if (SelectedItem == null) return false;
            // Saving is allowed either for valid pending changes or for a layout customisation.
            // Both cases need the add or edit permission, and the layout case also needs the
            // layout permission.
            return UserHasSavePermission && ((SelectedItem.IsChanged && string.IsNullOrEmpty(SelectedItem.Error)) 
                   || (UserHasLayoutCustomizationPermission && IsLayoutCustomization));
        }

        private bool IsCancelChangesAvailable()
        {
            // Cancel ignores validation errors, so a user allowed to save can always revert an
            // invalid edit. In layout mode, the layout permission is needed instead.
            if (SelectedItem == null) return false;
            return (UserHasSavePermission && SelectedItem.IsChanged) || 
                   (UserHasLayoutCustomizationPermission && IsLayoutCustomization);
        }

        /// <summary>
        /// Always available, and SetUnknownRisksToNo itself does nothing without an item.
        /// </summary>
        private bool IsSetUnknownRisksToNoAvailable() => true;

        /// <summary>
        /// Delegated to the item's own rule, and false when no item is loaded.
        /// </summary>
        private bool IsAddCommentAvailable() => SelectedItem?.CanAddComment() ?? false;

        /// <summary>
        /// Always available. The handler hands the row to the item, which decides what deletion
        /// does.
        /// </summary>
        private bool IsDeleteCommentAvailable(PatientDemographicsComment args) => true;

        private bool IsToggleRiskAssignAvailable(
            PatientDemographicsRiskIndicator args)
        {
            // Uses the same add or edit permission as saving. Unlike the other checks, it does not
            // require a loaded item.
            return UserHasSavePermission;
        }

        /// <summary>
        /// Double clicks are only acted on for comment rows that carry photo data.
        /// </summary>
        private bool IsOpenCommentPhotoWindowAvailable(RowDoubleClickEventArgs args)
        { 
            // The clicked row handle is mapped to its row element. Anything that is not a RowData
            // holding a PatientDemographicsComment makes the casts yield null and the check false.
            var cellData = args.Source.GetRowElementByRowHandle(args.HitInfo.RowHandle).DataContext as RowData;
            var comment = cellData?.Row as PatientDemographicsComment;
            
            // With no photo, ?. yields a null length, and the lifted comparison null > 0 is false.
            return comment?.PhotoRawData?.Length > 0;
        }

        private bool IsCustomMaskAvailable(CustomMaskEventArgs args) => true;
        
        /// <summary>
        /// Runs when the dialog is closing. If the item has validation errors and changes, the user
        /// is asked to discard them: Yes discards and closes, No keeps the dialog open. Otherwise,
        /// pending changes prompt Yes to save, No to discard, or Cancel to stay. FinishedClosing is
        /// raised in every case except Yes, where the closing that follows a successful save
        /// raises it.
        /// </summary>
        async void ClosingDialog(CancelEventArgs args)
        {
            //handle changes
            var resultUnsavedChanges = GetDiscardChangesResult();

            // None means no discard prompt was answered: the item had no errors or no changes, or
            // no message service was available. Only then is the ordinary unsaved changes prompt
            // tried.
            if (resultUnsavedChanges == MessageBoxResult.None)
            {
                var resultDialog = GetUnsavedChangesResult();

                // In layout mode, Yes saves only the layout. If patient edits are also pending,
                // the item is still changed after that save, so the dialog stays open.
                if (resultDialog == MessageBoxResult.Yes)
                {
                    // The save is awaited after the handler has returned to the closing event, so
                    // the closing is cancelled first. Only a save that leaves nothing pending
                    // closes the dialog again, and that second closing raises FinishedClosing; a
                    // failed or declined save keeps the dialog open with its edits.
                    args.Cancel = true;
                    // A fresh token source for this save, replacing the one from initialisation or
                    // from an earlier save.
                    _cancellationTokenSource = new CancellationTokenSource();
                    var cancellationToken = _cancellationTokenSource.Token;
                    await SaveAsync(cancellationToken);
                    if (!IsLayoutCustomization && SelectedItem?.IsChanged != true)
                    {
                        // Closing goes through the current dialog service. If the view registered
                        // none, the dialog stays open.
                        GetService<ICurrentDialogService>()?.Close();
                    }
                    return;
                }
                else if (resultDialog == MessageBoxResult.No)
                {
                    // No discards: in layout mode CancelChanges restores the layouts, otherwise it
                    // reverts the item, and then the closing continues.
                    CancelChanges();
                }
                else if (resultDialog == MessageBoxResult.Cancel)
                {
                    // Cancel keeps the dialog open with its edits.
                    args.Cancel = true;
                }

            }
            else if (resultUnsavedChanges == MessageBoxResult.Yes)
            {
                // Yes to the discard prompt reverts the invalid edits and lets the dialog close.
                CancelChanges();
            }
            else if (resultUnsavedChanges == MessageBoxResult.No)
            {
                // No keeps the dialog open so that the errors can be corrected.
                args.Cancel = true;
            }

            FinishedClosing?.Invoke(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Only flips the mode flag. The current layouts are captured later, in SaveAsync.
        /// </summary>
        private void StartLayoutCustomization()
        {
            IsLayoutCustomization = true;
        }

        /// <summary>
        /// Restores the factory layouts captured at load and clears the stored customisations, then
        /// persists that cleared state. This does not depend on any save.
        /// </summary>
        private void ResetLayoutCustomization()
        {
            // Any() on a byte array tests for at least one byte, so a null or empty factory buffer
            // leaves that control's current layout in place. A missing layout service also skips
            // the restore.
            if (_uiFactoryFormLayout != null && _uiFactoryFormLayout.Any())
            {
                LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
            }

            if (_uiFactoryRiskIndicatorGridLayout != null && _uiFactoryRiskIndicatorGridLayout.Any())
            {
                RiskIndicatorGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryRiskIndicatorGridLayout);
            }
            
            if (_uiFactoryCommentGridLayout != null && _uiFactoryCommentGridLayout.Any())
            {
                CommentGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryCommentGridLayout);
            }
            
            // Assumes the layout configuration was loaded during initialisation, because it is
            // dereferenced without a null check.
            _uiLayoutConfiguration.CustomizedFormLayout = null;
            _uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout = null;
            _uiLayoutConfiguration.CustomizedCommentGridLayout = null;

            // The cleared configuration is persisted at once, independently of pending patient
            // edits, so the customisation is gone even if the dialog is then closed without
            // saving.
            _savePatientDemographicsUiLayoutConfigurationService.Save(_uiLayoutConfiguration);

            // Ends layout mode, so Start becomes available again and Reset does not.
            FinalizeLayoutCustomization();
        }

        /// <summary>
        /// Entry point for the Save command. Being async void, it lets any exception rethrown by
        /// SaveAsync surface on the synchronisation context instead of returning it to the command.
        /// </summary>
        private async void Save()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = _cancellationTokenSource.Token;
            await SaveAsync(cancellationToken);
        }
        
        /// <summary>
        /// Saves either the layout or the patient record, never both. In layout customisation mode,
        /// only the layout configuration is persisted and the method returns before any patient
        /// data is touched.
        /// </summary>
        private async Task SaveAsync(CancellationToken cancellationToken)
        {
            if (IsLayoutCustomization)
            {
                // Captures the form layout as a byte buffer into the shared configuration object.
                _uiLayoutConfiguration.CustomizedFormLayout = LayoutControlSaveRestoreService.SaveLayoutToBuffer();
                // When SaveMasterListLayout is off, the two grid layouts are cleared, so they fall
                // back to their factory layouts on the next load.
                if (SaveMasterListLayout)
                {
                    _uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout = 
                        RiskIndicatorGridControlSaveRestoreService?.SaveLayoutToBuffer();
                    _uiLayoutConfiguration.CustomizedCommentGridLayout = 
                        CommentGridControlSaveRestoreService?.SaveLayoutToBuffer();
                }
                else
                {
                    _uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout = null;
                    _uiLayoutConfiguration.CustomizedCommentGridLayout = null;
                }
                // Saves the layout configuration and ends layout mode. A changed patient item is
                // left pending for a later save.
                _savePatientDemographicsUiLayoutConfigurationService.Save(_uiLayoutConfiguration);
                
                FinalizeLayoutCustomization();

                return;
            }

            // A patient save needs a loaded item. Layout saving above does not.
            if (SelectedItem == null) return;

            try
            { 
                // data refers to the same object as SelectedItem, so the ids written back after
                // the save land on the bound item.
                var data = SelectedItem;

                // The confirmation prompt only appears when the configuration explicitly enables
                // it. A null setting skips it.
                if (_confirmationSystemConfiguration.SaveConfirmation == true && MessageBoxService.Show(StringResources.Patient_SavePatient_Confirm_MessageBox_Text,
                        StringResources.Patient_SaveEntity_MessageBox_Caption,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    // Declining returns before IsBusy is set and before any id is generated, so
                    // the item is left exactly as it was.
                    return;
                }

                // Busy is shown only after the confirmation has passed. If the token is cancelled
                // during the delay that follows, the TaskCanceledException reaches the general
                // handler, which logs it, shows it and rethrows it.
                IsBusy = true;

                // Prevent flickering, if no wait is used.
                await Task.Delay(150, cancellationToken);

                // A new record gets its identifier here, before the DTOs are built, so every child
                // entity and comment below references the same patient id.
                if (data.PatientId == Guid.Empty) data.PatientId = Guid.NewGuid();

                // Stays null when no date of birth is entered, even if a time of birth is, so a
                // time alone is never sent.
                DateTime? dateOfBirth = null;
                // When a time of birth is known, seconds are set to 1. When only the date is
                // known, the time is midnight with 0 seconds. For example, 3 May at 14:20 becomes
                // 14:20:01, while a date alone becomes 00:00:00.
                if (data.PatientContactDateOfBirth?.Value != null
                   && data.PatientContactTimeOfBirth?.Value != null)
                {
                    dateOfBirth = new DateTime(
                        data.PatientContactDateOfBirth.Value.Value.Year, 
                        data.PatientContactDateOfBirth.Value.Value.Month, 
                        data.PatientContactDateOfBirth.Value.Value.Day,
                        data.PatientContactTimeOfBirth.Value.Value.Hour,
                        data.PatientContactTimeOfBirth.Value.Value.Minute,
                        1);
                }
                else if (data.PatientContactDateOfBirth?.Value != null)
                {
                    // Date only: this constructor gives midnight. Both branches produce a DateTime
                    // of unspecified kind.
                    dateOfBirth = new DateTime(
                        data.PatientContactDateOfBirth.Value.Value.Year, 
                        data.PatientContactDateOfBirth.Value.Value.Month, 
                        data.PatientContactDateOfBirth.Value.Value.Day);
                }

                // Every saved patient is marked PatientType.ManagedLocally.
                var patient = new QuareVel.PatientManagement.Model.Patient()
                {
                    Id = data.PatientId,
                    Modified = data.PatientModified,
                    PatientRecordNumber = data.UnMaskedPatientRecordNumber,
                    HospitalId = data.PatientHospitalId,
                    BirthFacilityId = data.PatientBirthFacilityId,
                    BirthOrder = data.PatientBirthOrder,
                    DischargeTimeStamp = data.PatientDischargeTimeStamp,
                    DeceasedTimeStamp = data.PatientDeceasedTimeStamp,
                    GestationalAge = data.PatientGestationalAge,
                    RaceTypeId = data.PatientRaceTypeId,
                    NurseryTypeId = data.PatientNurseryTypeId,
                    ConsentState = data.PatientConsentState,
                    NicuStatus = data.PatientNicuStatus,
                    ScreeningConsent = data.PatientScreeningConsent,
                    Protocol = data.PatientProtocol,
                    TrackingConsent = data.PatientTrackingConsent,
                    Medication = data.PatientMedication,
                    Physician = data.PatientPhysician,
                    PhysicianId = data.PatientPhysicianId,
                    Audiologist = data.PatientAudiologist,
                    AudiologistId = data.PatientAudiologistId,
                    AudiologyReferral = data.PatientAudiologyReferral,
                    ReferralTimeStamp = data.PatientReferralDate,
                    ReferralFrom = data.PatientReferralFrom,
                    ReferralTo = data.PatientReferralTo,
                    ReferralPhone = data.PatientReferralPhone,
                    PublicHealthServiceRejected = data.PatientPublicHealthServicesRejected,
                    ImportantRemark = data.PatientImportantRemark,
                    PatientType = PatientType.ManagedLocally,
                };

                // A contact is sent as null when it has no stored id, no modified stamp and no
                // changed field. This keeps a save from creating empty contact rows. Editing any
                // listed field forces the contact to be included.
                QuareVel.PatientManagement.Model.Contact patientContact =
                    (data.PatientContactId == default
                     && data.PatientContactModified == default
                     && data.PatientContactAlsoKnownAs?.IsChanged != true
                     && data.PatientContactLastName?.IsChanged != true
                     && data.PatientContactFirstName1?.IsChanged != true
                     && data.PatientContactTitle?.IsChanged != true
                     && data.PatientContactInitial?.IsChanged != true
                     && data.PatientContactDateOfBirth?.IsChanged != true
                     && data.PatientContactTimeOfBirth?.IsChanged != true
                     && data.PatientContactBirthLocation?.IsChanged != true
                     && data.PatientContactNationalityCode?.IsChanged != true
                     && data.PatientContactNationality?.IsChanged != true
                     && data.PatientContactGender?.IsChanged != true
                     && data.PatientContactWeight?.IsChanged != true
                     && data.PatientContactHeight?.IsChanged != true)
                    ? null
                    : new QuareVel.PatientManagement.Model.Contact()
                    {
                        Id = data.PatientContactId,
                        Modified = data.PatientContactModified,
                        AlsoKnownAs = data.PatientContactAlsoKnownAs,
                        Forename1 = data.PatientContactFirstName1,
                        Surname = data.PatientContactLastName,
                        Title = data.PatientContactTitle,
                        Initial = data.PatientContactInitial,
                        DateOfBirth = dateOfBirth,
                        BirthLocation = data.PatientContactBirthLocation,
                        NationalityCode = data.PatientContactNationalityCode,
                        Nationality = data.PatientContactNationality,
                        Gender = data.PatientContactGender,
                        Weight = data.PatientContactWeight,
                        Height = data.PatientContactHeight
                    };

                // Unlike the patient contact check, this condition dereferences the mother fields
                // without null checks, so each of these field objects must exist on the item.
                QuareVel.PatientManagement.Model.Contact motherContact =
                    (data.MotherContactId == default
                     && data.MotherContactModified == default
                     && data.MotherContactTitle.IsChanged != true
                     && data.MotherContactSocialSecurityNumber.IsChanged != true
                     && data.MotherContactMotherId.IsChanged != true
                     && data.MotherContactFirstName1.IsChanged != true
                     && data.MotherContactLastName.IsChanged != true
                     && data.MotherContactMaidenName.IsChanged != true
                     && data.MotherContactDateOfBirth.IsChanged != true
                     && data.MotherContactLanguageCode.IsChanged != true
                     && data.MotherContactEmail1.IsChanged != true
                     && data.MotherContactRaceTypeId.IsChanged != true
                     && data.MotherContactEthnicity.IsChanged != true
                     && data.MotherContactEducationLevel.IsChanged != true)
                    ? null
                    : new QuareVel.PatientManagement.Model.Contact()
                    {
                        Id = data.MotherContactId,
                        Modified = data.MotherContactModified,
                        Title = data.MotherContactTitle,
                        SocialSecurityNumber = data.MotherContactSocialSecurityNumber,
                        ExternalIdentifier = data.MotherContactMotherId,
                        Forename1 = data.MotherContactFirstName1,
                        Surname = data.MotherContactLastName,
                        MaidenName = data.MotherContactMaidenName,
                        DateOfBirth = data.MotherContactDateOfBirth,
                        LanguageCode = data.MotherContactLanguageCode,
                        EMail1 = data.MotherContactEmail1,
                        RaceTypeId = data.MotherContactRaceTypeId,
                        Ethnicity = data.MotherContactEthnicity?.Value,
                        EducationLevel = data.MotherContactEducationLevel
                    };

                // The mother address is sent only when it already exists or one of its fields
                // changed. The caregiver blocks below follow the same rule.
                QuareVel.PatientManagement.Model.ContactAddress motherContactAddress =
                    (data.MotherContactPrimaryAddressId == default
                     && data.MotherContactPrimaryAddressModified == default
                     && data.MotherContactPrimaryAddressState.IsChanged != true
                     && data.MotherContactPrimaryAddressAddress1.IsChanged != true
                     && data.MotherContactPrimaryAddressAddress2.IsChanged != true
                     && data.MotherContactPrimaryAddressZip.IsChanged != true
                     && data.MotherContactPrimaryAddressCity.IsChanged != true
                     && data.MotherContactPrimaryAddressPhone.IsChanged != true
                     && data.MotherContactPrimaryAddressCellPhone.IsChanged != true
                     && data.MotherContactPrimaryAddressCountry.IsChanged != true)
                    ? null
                    : new QuareVel.PatientManagement.Model.ContactAddress()
                    {
                        Id = data.MotherContactPrimaryAddressId,
                        Modified = data.MotherContactPrimaryAddressModified,
                        Address1 = data.MotherContactPrimaryAddressAddress1,
                        Address2 = data.MotherContactPrimaryAddressAddress2,
                        State = data.MotherContactPrimaryAddressState,
                        Zip = data.MotherContactPrimaryAddressZip,
                        City = data.MotherContactPrimaryAddressCity,
                        Phone = data.MotherContactPrimaryAddressPhone,
                        CellPhone = data.MotherContactPrimaryAddressCellPhone,
                        Country = data.MotherContactPrimaryAddressCountry
                    };

                // The caregiver contact carries a subset of the mother's fields: title, social
                // security number, names, language and first e-mail. Only changes to these bring
                // it into the DTO when it has no stored id or stamp.
                QuareVel.PatientManagement.Model.Contact caregiverContact =
                    (data.CaregiverContactId == default
                     && data.CaregiverContactModified == default
                     && data.CaregiverContactTitle.IsChanged != true
                     && data.CaregiverContactSocialSecurityNumber.IsChanged != true
                     && data.CaregiverContactFirstName1.IsChanged != true
                     && data.CaregiverContactLastName.IsChanged != true
                     && data.CaregiverContactLanguageCode.IsChanged != true
                     && data.CaregiverContactEmail1.IsChanged != true)
                    ? null
                    : new QuareVel.PatientManagement.Model.Contact()
                    {
                        Id = data.CaregiverContactId,
                        Modified = data.CaregiverContactModified,
                        Title = data.CaregiverContactTitle,
                        SocialSecurityNumber = data.CaregiverContactSocialSecurityNumber,
                        Forename1 = data.CaregiverContactFirstName1,
                        Surname = data.CaregiverContactLastName,
                        LanguageCode = data.CaregiverContactLanguageCode,
                        EMail1 = data.CaregiverContactEmail1,
                    };

                // Carries the same eight address fields as the mother address, plus its id and
                // modified stamp.
                QuareVel.PatientManagement.Model.ContactAddress caregiverContactAddress =
                    (data.CaregiverContactPrimaryAddressId == default
                     && data.CaregiverContactPrimaryAddressModified == default
                     && data.CaregiverContactPrimaryAddressAddress1.IsChanged != true
                     && data.CaregiverContactPrimaryAddressAddress2.IsChanged != true
                     && data.CaregiverContactPrimaryAddressState.IsChanged != true
                     && data.CaregiverContactPrimaryAddressZip.IsChanged != true
                     && data.CaregiverContactPrimaryAddressCity.IsChanged != true
                     && data.CaregiverContactPrimaryAddressPhone.IsChanged != true
                     && data.CaregiverContactPrimaryAddressCellPhone.IsChanged != true
                     && data.CaregiverContactPrimaryAddressCountry.IsChanged != true)
                    ? null
                    : new QuareVel.PatientManagement.Model.ContactAddress()
                    {
                        Id = data.CaregiverContactPrimaryAddressId,
                        Modified = data.CaregiverContactPrimaryAddressModified,
                        Address1 = data.CaregiverContactPrimaryAddressAddress1,
                        Address2 = data.CaregiverContactPrimaryAddressAddress2,
                        State = data.CaregiverContactPrimaryAddressState,
                        Zip = data.CaregiverContactPrimaryAddressZip,
                        City = data.CaregiverContactPrimaryAddressCity,
                        Phone = data.CaregiverContactPrimaryAddressPhone,
                        CellPhone = data.CaregiverContactPrimaryAddressCellPhone,
                        Country = data.CaregiverContactPrimaryAddressCountry
                    };
                
                // Comments are split by type. Those without a PredefinedCommentId are saved as
                // free text, and the rest are saved as associations with a predefined comment.
                var comments = data.CommentList.Value.ToList();

                // The comment list is copied once with ToList, so both queries filter the same
                // snapshot. The queries themselves stay deferred and run when the save service
                // enumerates them, and _currentUser?.UserId gives a null user id when no user is
                // known.
                var freetexts = comments
                    .Where(c => !c.PredefinedCommentId.HasValue)
                    .Select(c => new FreeTextComment
                    {
                        Id = c.Id,
                        ReferenceId = data.PatientId,
                        PatientId = data.PatientId,
                        UserAccountId = _currentUser?.UserId,
                        Text = c.CommentText,
                        CreationDate = c.CreationDate
                    });

                // The association id is the comment's own Id, and a missing CreationDate becomes
                // DateTime.MinValue through GetValueOrDefault.
                var pdcAssociations = comments
                    .Where(c => c.PredefinedCommentId.HasValue)
                    .Select(c => new PredefinedCommentAssociation
                    {
                        AssociationId = c.Id,
                        UserAccountId = _currentUser.UserId,
                        ReferenceId = data.PatientId,
                        PatientId = data.PatientId,
                        CreationDate = c.CreationDate.GetValueOrDefault(),
                        PredefinedCommentId = c.PredefinedCommentId.Value
                    });

                // Risk indicators still marked Unknown are not sent. Only Yes or No answers are
                // persisted.
                var riskIndicators = data.RiskIndicatorList
                    .Where(pri => pri.State.Value != RiskIndicatorValueType.Unknown)
                    .Select(pri =>
                    {
                        // Each sent indicator carries its stored Modified stamp to the service.
                        // The list is materialised with ToList, so the write-back after the save
                        // looks up the same objects the service received.
                        return new PatientRiskIndicator
                        {
                            PatientId = data.PatientId,
                            RiskIndicatorId = pri.RiskIndicatorId,
                            EPatientRiskIndicatorValue = pri.State.Value,
                            Modified = pri.Modified
                        };
                    }).ToList();

                var update = new DtoPatientInformation()
                {
                    Patient = patient,
                    PatientContact = patientContact,
                    MotherContact = motherContact,
                    MotherContactAddress = motherContactAddress,
                    CaregiverContact = caregiverContact,
                    CaregiverContactAddress = caregiverContactAddress,
                    FreeTextComments = freetexts,
                    PredefinedCommentAssociations = pdcAssociations,
                    PatientRiskIndicators = riskIndicators
                };

                DtoBusinessEntity dtoResult;

                // New patients are added together with freshly created screening information.
                // Existing patients go through the plain update service.
                if (data.IsNew)
                {
                    // Built for update.Patient.Id, which was fixed earlier, so for a new patient
                    // it matches the Guid generated above.
                    var screeningInformation = _createPatientScreeningInformationService.Create(update.Patient.Id);

                    dtoResult = await _saveDtoNewPatientWithScreeningInformationService.AddAsync(update,
                        screeningInformation,
                        cancellationToken);
                }
                else
                {
                    dtoResult = await _saveDtoPatientInformationService.SaveAsync(update, cancellationToken);
                }
                
                // give ui a chance to refresh/redraw on save (close the progress window)
                IsBusy = false;

                // After a successful save, comments and risk indicators are evaluated in order.
                // Each step runs only if the previous one succeeded, and the first failure shows
                // its message.
                if (dtoResult.IsOperationSuccessful)
                {
                    // Evaluation of the comments and riskindicators is necessary because of different language. Comments and Riskindicators was updated in the system only.
                    var evaluateCommentResult = await _evaluateOverallPatientCommentService.EvaluateAsync(new[] {update.Patient.Id}, cancellationToken);

                    if (evaluateCommentResult.IsOperationSuccessful)
                    {
                        var evaluateRiskIndicatorResult = await _evaluateOverallPatientRiskIndicatorService.EvaluateAsync(new[] { update.Patient.Id }, cancellationToken);

                        if (evaluateRiskIndicatorResult.IsOperationSuccessful)
                        {
                            // The success message appears only when UpdateWarning is explicitly
                            // true, and only after both evaluations have succeeded.
                            if(_confirmationSystemConfiguration.UpdateWarning == true)
                            {
                                MessageBoxService.Show(QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_SaveEntity_Success_MessageBox_Text, QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            // Ids and modified stamps are copied back from the DTOs the services
                            // received. A part that was sent as null resets its id to default, so
                            // the next save treats it as absent again.
                            data.PatientId = update.Patient?.Id ?? default;
                            data.PatientModified = update.Patient?.Modified ?? default;

                            data.PatientContactId = update.PatientContact?.Id ?? default;
                            data.PatientContactModified = update.PatientContact?.Modified ?? default;

                            // update.PatientContactAddress is never set in this method, so these
                            // two values always reset to default here.
                            data.PatientContactPrimaryAddressId = update.PatientContactAddress?.Id ?? default;
                            data.PatientContactPrimaryAddressModified = update.PatientContactAddress?.Modified ?? default;

                            data.MotherContactId = update.MotherContact?.Id ?? default;
                            data.MotherContactModified = update.MotherContact?.Modified ?? default;

                            data.MotherContactPrimaryAddressId = update.MotherContactAddress?.Id ?? default;
                            data.MotherContactPrimaryAddressModified = update.MotherContactAddress?.Modified ?? default;

                            data.CaregiverContactId = update.CaregiverContact?.Id ?? default;
                            data.CaregiverContactModified = update.CaregiverContact?.Modified ?? default;

                            data.CaregiverContactPrimaryAddressId = update.CaregiverContactAddress?.Id ?? default;
                            data.CaregiverContactPrimaryAddressModified = update.CaregiverContactAddress?.Modified ?? default;

                            foreach (var riskIndicator in data.RiskIndicatorList)
                            {
                                // For example, suppose indicator A is set to Yes and indicator B
                                // is still Unknown. A was sent, so it takes the Modified stamp of
                                // its DTO. B was filtered out, finds no match and resets to
                                // default.
                                riskIndicator.Modified = update.PatientRiskIndicators
                                    .FirstOrDefault(pri => pri.RiskIndicatorId == riskIndicator.RiskIndicatorId)?.Modified ?? default;
                            }

                            // Clearing IsNew and setting ViewModelParameter to the saved id makes
                            // the next save an update. It also switches UserHasSavePermission to
                            // check the edit permission.
                            data.IsNew = false;

                            ViewModelParameter = data.PatientId;

                            // Committing after the ids are written back makes the saved state the
                            // new baseline, so IsChanged clears and Revert returns to it.
                            data.Commit();

                            // CanExecute results depend on IsChanged and IsNew, so the commands
                            // are requeried after the commit.
                            CommandManager.InvalidateRequerySuggested();
                        }
                        else
                        {
                            // GetMessageTextOrDefault turns the result's MessageId into text, or
                            // into the common failure text. The item is not committed, so its
                            // changes stay pending.
                            MessageBoxService.Show(GetMessageTextOrDefault(evaluateRiskIndicatorResult.MessageId),
                                StringResources.Common_SaveFailed_MessageBox_Title,
                                MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        MessageBoxService.Show(GetMessageTextOrDefault(evaluateCommentResult.MessageId),
                            StringResources.Common_SaveFailed_MessageBox_Title,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    MessageBoxService.Show(GetMessageTextOrDefault(dtoResult.MessageId),
                        StringResources.Common_SaveFailed_MessageBox_Title,
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (AggregateException ex)
            {
                // Only the first inner exception's message is shown. This handler neither logs nor
                // rethrows, so the dialog stays open with its edits.
                var innerException = ex.InnerExceptions.FirstOrDefault();

                IsBusy = false;

                if (innerException != null)
                {
                    MessageBoxService.Show(innerException.Message);
                }
                else
                {
                    MessageBoxService.Show(ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Any other exception, including a TaskCanceledException from a cancelled token,
                // is logged with the save failure title, shown, and then rethrown to whoever
                // awaits SaveAsync.
                _logger.Error(ex, StringResources.Common_SaveFailed_MessageBox_Title);

                IsBusy = false;

                MessageBoxService.Show(ex.Message);

                throw;
            }
            finally
            {
                // on error and more cancel the busy.
                IsBusy = false;
            }
        }

        /// <summary>
        /// In layout mode, each part is restored from the customised layout if one is stored,
        /// otherwise from the factory layout, and customisation then ends. Outside layout mode, the
        /// patient item reverts its edits.
        /// </summary>
        private void CancelChanges()
        {
            // In layout mode the patient item is untouched, so pending patient edits survive a
            // layout cancel.
            if (IsLayoutCustomization)
            {
                if (_uiLayoutConfiguration.CustomizedFormLayout != null && _uiLayoutConfiguration.CustomizedFormLayout.Any())
                {
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
                    FinalizeLayoutCustomization();
                }
                else if (_uiFactoryFormLayout != null && _uiFactoryFormLayout.Any())
                {
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
                    FinalizeLayoutCustomization();
                }
                
                // Each grid follows the same order as the form, customised layout first and
                // factory layout second, independently of the others. For example, with no
                // customised risk indicator grid stored but a factory one captured, the factory
                // grid layout is restored.
                if (_uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout != null && _uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout.Any())
                {
                    RiskIndicatorGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedRiskIndicatorGridLayout);
                }
                else if (_uiFactoryRiskIndicatorGridLayout != null && _uiFactoryRiskIndicatorGridLayout.Any())
                {
                    RiskIndicatorGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryRiskIndicatorGridLayout);
                }
                
                if (_uiLayoutConfiguration.CustomizedCommentGridLayout != null && _uiLayoutConfiguration.CustomizedCommentGridLayout.Any())
                {
                    CommentGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedCommentGridLayout);
                }
                else if (_uiFactoryCommentGridLayout != null && _uiFactoryCommentGridLayout.Any())
                {
                    CommentGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryCommentGridLayout);
                }

                // Layout mode ends even when no buffer existed to restore, leaving the controls as
                // they are arranged.
                FinalizeLayoutCustomization();

                return;
            }

            // Revert returns the item to its last committed state, which after a successful save
            // is the saved data.
            SelectedItem?.Revert();
        }
        
        private void SetUnknownRisksToNo()
        {
            // Changes only the item. Indicators set to No are sent on the next save, whereas while
            // Unknown they were left out.
            SelectedItem?.SetUnknownRiskIndicatorsToNo();
        }

        private void AddComment()
        {
            // Hands the item the full name of the user captured at construction, or null when no
            // user is known.
            SelectedItem?.AddComment(_currentUser?.UserFullName);
        }
        
        private void DeleteComment(PatientDemographicsComment args)
        {
            // Passes the row from the command parameter to the item, which owns the comment list.
            SelectedItem?.DeleteComment(args);
        }

        private void ToggleRiskAssign(
            PatientDemographicsRiskIndicator args)
        {
            SelectedItem?.ToggleRiskAssign(args);
        }

        /// <summary>
        /// The photo viewer is closed before it is shown again, so only one viewer window exists
        /// and it shows the last photo opened.
        /// </summary>
        private void OpenCommentPhotoWindow(RowDoubleClickEventArgs args)
        {
            // Repeats the predicate's row lookup, because Execute can be called without CanExecute
            // having been asked.
            var cellData = args?.Source?.GetRowElementByRowHandle(args.HitInfo.RowHandle).DataContext as RowData;
            var comment = cellData?.Row as PatientDemographicsComment;
            if (!(comment?.PhotoRawData?.Length > 0))
            {
                return;
            }
            
            // With no viewer window service registered, the double click does nothing.
            if (CommentPhotoViewerWindowService != null)
            {
                CommentPhotoViewerWindowService.Close();
                // The shared photo view model gets the new photo bytes before Show, so the
                // reopened window shows them.
                _commentPhotoViewModel.ViewModelParameter = comment.PhotoRawData;
                CommentPhotoViewerWindowService.Title = StringResources.CommentPhotoWindow_ViewCommentPhotoWindow_Title;
                CommentPhotoViewerWindowService.Show(_commentPhotoViewModel);
            }
        }

        /// <summary>
        /// Custom mask handler for the medical record number editor. It strips the literals the
        /// user typed, then rebuilds the text against _mrnMaskTemplate, where 'X' stands for one
        /// entered character and every other template character is a literal the handler inserts
        /// itself. With template "XX-XXX", typing "12345" gives "12-345". When no template is
        /// loaded, the editor's default behaviour applies.
        /// </summary>
        private void CustomMask(CustomMaskEventArgs args)
        {
            if (_mrnMaskTemplate == null)
            {
                return;
            }

            // Any action other than Init is rejected when the text would grow longer than the
            // template or when the inserted text fails IsAllowed, so the value can never exceed
            // the template length.
            if (args.ActionType != CustomTextMaskInputAction.Init && (_mrnMaskTemplate.Length < args.ResultEditText.Length || !args.InsertedText.IsAllowed()))
            {
                args.Cancel();
                return;
            }
            
            // Undo and Redo replay text the mask has already produced, so they are accepted
            // unchanged.
            if (args.ActionType == CustomTextMaskInputAction.Undo) return;
            if (args.ActionType == CustomTextMaskInputAction.Redo) return;
            // An insert that leaves the text empty has nothing to format.
            if (args.ActionType == CustomTextMaskInputAction.Insert && string.IsNullOrEmpty(args.ResultEditText)) return;
            // Backspace at the start and Delete at the end change nothing, so they return before
            // the rebuild.
            if (args.ActionType == CustomTextMaskInputAction.Backspace && args.CurrentCursorPosition == 0) return;
            
            if (args.ActionType == CustomTextMaskInputAction.Delete && args.CurrentCursorPosition == args.CurrentEditText.Length) return;
            
            // get the position where the edit text has been inserted
            var resultPosition = args.ResultCursorPosition;

            // Mask literal can be either a slash, dot, dash or space
            // Since grid do not allow the user to edit a mask literal.
            // Delete the mask literal keys from the resulting edit text.
            var resultText = MrnRegex.Replace(args.ResultEditText, "");

            // placeholderGlyphCounter indexes the next unconsumed character of resultText.
            // characterCounter indexes the template position, and the literal deletion checks
            // compare it with the cursor.
            var placeholderGlyphCounter = 0;
            // Init skips the early checks and reaches this rebuild with the editor's starting
            // text. For example, a stored "12345" with template "XX-XXX" is shown as "12-345".
            var characterCounter = 0;
            // resultMask collects the rebuilt text. resultPosition starts at the editor's proposed
            // cursor and moves as literals are inserted or removed.
            var resultMask = new StringBuilder();

            // Insert example with template "XX-XXX": the text is "12", the cursor is at 2, and "3"
            // is typed. resultText is "123". The loop writes '1' and '2', then reaches the literal
            // at position 2, which equals the cursor, so it appends '-' and moves the cursor from
            // 3 to 4. It then writes '3' and stops, and the editor shows "12-3" with the cursor at
            // 4.
            foreach (var mask in _mrnMaskTemplate)
            {
                // Once every entered character has been placed, no trailing literals are appended.
                // For "XX-XXX" with "12", the result is "12", not "12-".
                if (resultText.Length <= placeholderGlyphCounter)
                    // Stop validation because no more value to be validated.
                    break;

                // Only validate masks with non-literal glyph.
                if (mask != 'X')
                {

                    // Deleting forward onto a literal also removes the entered character that
                    // follows it. Without this, the literal would reappear and the delete would
                    // seem to do nothing.
                    if (characterCounter == args.CurrentCursorPosition && args.ActionType == CustomTextMaskInputAction.Delete)

                    {
                        // Delete the literal in the resulting edit text
                        // when the user deletess the literal
                        resultText = resultText.Remove(placeholderGlyphCounter, 1);
                    }
                    // Backspacing over a literal removes the entered character before it. The last
                    // appended mask character is overwritten and the cursor moves back one, so the
                    // keystroke has a visible effect.
                    if (characterCounter + 1 == args.CurrentCursorPosition && args.ActionType == CustomTextMaskInputAction.Backspace)
                    {
                        // Delete the placehoder key when the literal key is removed
                        resultText = resultText.Remove(placeholderGlyphCounter - 1, 1);

                        // After the removal, the character now at placeholderGlyphCounter - 1 is
                        // written into the last output slot, so the output stays aligned with
                        // resultText.
                        resultMask[resultMask.Length - 1] = resultText[placeholderGlyphCounter - 1];

                        // Backspace example with "XX-XXX": the text is "12-3" and the cursor is at
                        // 3, just after '-'. The editor proposes "123". At the literal,
                        // characterCounter + 1 is 3, so '2' is removed, giving "13". The last
                        // output character becomes '3' and the cursor drops from 2 to 1.
                        // resultText is now used up, so the continue below leads to the break at
                        // the next iteration, and the result is "13" with the cursor at 1.
                        resultPosition--;
                    }
                    // Validation has reached to result text's end.
                    // Stop validation
                    if (resultText.Length <= placeholderGlyphCounter)
                        continue;

                    // Delete example with "XX-XXX": the text is "12-34", the cursor is at 2,
                    // before '-', and Delete is pressed. The editor proposes "1234". At the
                    // literal, the counter equals the cursor, so '3' is removed, giving "124". The
                    // loop appends '-' without moving the cursor, then writes '4'. The result is
                    // "12-4" with the cursor still at 2.
                    resultMask.Append(mask);

                    // When the cursor sits on a literal during typing, or the editor starts empty,
                    // the cursor is advanced past the inserted literal. This keeps the next
                    // keystroke from landing before it.
                    if (characterCounter == args.CurrentCursorPosition &&
                         args.ActionType != CustomTextMaskInputAction.Backspace &&
                         args.ActionType != CustomTextMaskInputAction.Delete ||
                         args.CurrentCursorPosition == 0 && args.CurrentEditText.Length < 1)
                    {
                        // Render the mask glyph literal then 
                        // tell grid to reposition the cursor accordingly
                        resultPosition++;
                    }
                }
                else
                {
                    // The counter is advanced, and Math.Min then returns its old value. The
                    // character at the pre-increment index is read and the counter moves on in one
                    // expression.
                    var resultValue = resultText[
                        Math.Min(
                            Interlocked.Increment(ref placeholderGlyphCounter),
                            placeholderGlyphCounter - 1)];

                    resultMask.Append(resultValue);
                }

                // Counts template positions, literals included. That is why it can be compared
                // with cursor positions in the displayed text.
                characterCounter++;
            }

            // The cursor position is clamped to the length of the rebuilt text, because the
            // earlier increments can push it past the end.
            args.SetResult(
                resultMask.ToString(),
                resultPosition > resultMask.Length ? resultMask.Length : resultPosition);
        }

        /// <summary>
        /// Only clears the flag. It neither restores nor saves a layout, so callers do that first.
        /// </summary>
        private void FinalizeLayoutCustomization()
        {
            IsLayoutCustomization = false;
        }

        /// <summary>
        /// The message comes from the first provider for the patient management category. The
        /// generic failure text is used when no provider exists, and it is also passed to the
        /// provider as its fallback.
        /// </summary>
        private string GetMessageTextOrDefault(Guid? errorMessageId, string defaultText = null)
        {
            // Every call in this class passes only the message id, so the fallback is always the
            // common failure text.
            defaultText ??= StringResources.Common_CommonFailure_MessageBox_Text;
            
            var result = _messageInformationProviderServices.FirstOrDefault(x => x.MessageCategoryId == PatientManagementMessageIds.CategoryId)?.GetMessageTextOrDefault(errorMessageId, defaultText) ?? defaultText;
            
            return result;
        }

        /// <summary>
        /// Prompts only when there is a layout customisation or a changed item. Cancel is the
        /// default, and a missing message service yields None.
        /// </summary>
        private MessageBoxResult GetUnsavedChangesResult()
        {
            var result = MessageBoxResult.None;
            
            // In layout mode the prompt appears even when the item is unchanged, and a Yes then
            // saves only the layout.
            if (IsLayoutCustomization || SelectedItem?.IsChanged == true)
            {
                result = MessageBoxService?.Show(
                    QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_UnsavedChanges_ConfirmationMessageBox_Text,
                    QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_UnsavedChanges_ConfirmationMessageBox_Title,
                    MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Question,
                    MessageBoxResult.Cancel) ?? MessageBoxResult.None;
            }

            return result;
        }

        /// <summary>
        /// Returns None unless the item has both validation errors and changes. In that case the
        /// user is asked whether to discard them, with the errors listed first.
        /// </summary>
        private MessageBoxResult GetDiscardChangesResult()
        {
            var result = MessageBoxResult.None;
            
            // This dereferences Error without a null check, so a loaded item must report an empty
            // string when it has no errors.
            if (SelectedItem?.Error.Length > 0)
            {
                // For example, an item with Error "Date of birth invalid" and unsaved edits shows
                // that text, followed by the discard question. An item with errors but no changes
                // gets no prompt and returns None.
                if (SelectedItem?.IsChanged == true)
                {
                    var message = SelectedItem.Error.Trim();
                    message += Environment.NewLine + QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_DiscardChanges_ConfirmationMessageBox_Text;

                    result = MessageBoxService?.Show(
                        message, QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_DiscardChanges_ConfirmationMessageBox_Title,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning) ?? MessageBoxResult.None;
                }
            }

            return result;
        }

        private void InitializeFixedComboBox()
        {
            // OrderBy on the names uses the default string comparer, which follows the current
            // culture, so the order depends on that culture at construction.
            Countries = _applicationCountryListService.Get()
                .Select(c => new BindableNameValueObject<string, string>(c.TranslatedName, c.TwoLetterCode))
                .OrderBy(ciw => ciw.Name).ToList();


            Languages =
                _applicationLanguageListService.Get()
                    .Select(l => new BindableNameValueObject<string, string>(l.TranslatedName, l.Part1))
                    .OrderBy(ciw => ciw.Name).ToList();

            List<BindableNameValueObject<string, int>> gestationalAgeList = new List<BindableNameValueObject<string, int>>();

            // Gestational ages run from 45 down to 20, in descending order, as whole numbers.
            for (int i = 45; i >= 20; i--)
            {
                gestationalAgeList.Add(new BindableNameValueObject<string, int>()
                {
                    Name = i.ToString(),
                    Value = i,
                });
            }


            GestationalAges = gestationalAgeList;

            // Yes and No reuse the shared settings resources, as do the NICU and screening consent
            // lists below.
            AudiologyReferrals = new[]
            {
                new BindableNameValueObject<string, bool?>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Yes_ComboBox_Item,
                    Value = true
                },
                new BindableNameValueObject<string, bool?>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_No_ComboBox_Item,
                    Value = false
                }
            };
            
            Genders = new[]
            {
                new BindableNameValueObject<string, Gender>()
                {
                    Name = StringResources.PatientDemographics_GenderFemale_ComboBox_Item,
                    Value = Gender.Female
                },
                new BindableNameValueObject<string, Gender>()
                {
                    Name = StringResources.PatientDemographics_GenderMale_ComboBox_Item,
                    Value = Gender.Male
                },
                new BindableNameValueObject<string, Gender>()
                {
                    Name = StringResources.PatientDemographics_GenderIndeterminate_ComboBox_Item,
                    Value = Gender.Indeterminate
                }
            };
            
            NicuStates = new[]
            {
                new BindableNameValueObject<string, NicuStatus>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Yes_ComboBox_Item,
                    Value = NicuStatus.Yes
                },
                new BindableNameValueObject<string, NicuStatus>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_No_ComboBox_Item,
                    Value = NicuStatus.No
                }
            };
            
            PatientProtocols = new[]
            {
                new BindableNameValueObject<string, PatientProtocol>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_PatientProtocol_WellBaby_ComboBox_Item,
                    Value = PatientProtocol.WellBaby
                },
                new BindableNameValueObject<string, PatientProtocol>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_PatientProtocol_NicuBaby_ComboBox_Item,
                    Value = PatientProtocol.NicuBaby
                }
            };
            
            ConsentStates = new[]
            {
                new BindableNameValueObject<string, ConsentStatus>()
                {
                    Name = StringResources.PatientDemographics_ConsentNone_ComboBox_Item,
                    Value = ConsentStatus.None
                },
                new BindableNameValueObject<string, ConsentStatus>()
                {
                    Name = StringResources.PatientDemographics_ConsentFull_ComboBox_Item,
                    Value = ConsentStatus.Full
                }
            };
            
            // Unknown is an explicit enum value rather than null, even though the element type
            // allows null.
            ScreeningConsents = new[]
            {
                new BindableNameValueObject<string, ScreeningConsentType?>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Yes_ComboBox_Item,
                    Value = ScreeningConsentType.Yes
                },
                new BindableNameValueObject<string, ScreeningConsentType?>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_No_ComboBox_Item,
                    Value = ScreeningConsentType.No
                },
                new BindableNameValueObject<string, ScreeningConsentType?>()
                {
                    Name = StringResources.Common_Unknown_ComboBox_Item,
                    Value = ScreeningConsentType.Unknown
                }
            };
            
            TrackingConsents = new[]
            {
                new BindableNameValueObject<string, TrackingConsentType>()
                {
                    Name = StringResources.PatientDemographics_ConsentNoTracking_ComboBox_Item,
                    Value = TrackingConsentType.NoTracking
                },
                new BindableNameValueObject<string, TrackingConsentType>()
                {
                    Name = StringResources.PatientDemographics_ConsentSimpleTracking_ComboBox_Item,
                    Value = TrackingConsentType.SimpleTracking
                },
                new BindableNameValueObject<string, TrackingConsentType>()
                {
                    Name = StringResources.PatientDemographics_ConsentFullTracking_ComboBox_Item,
                    Value = TrackingConsentType.FullTracking
                }
            };
            
            Ethnicities = new[]
            {
                new BindableNameValueObject<string, Ethnicity>()
                {
                    Name = StringResources.PatientDemographics_Ethnicity_Unknown,
                    Value = Ethnicity.Unknown
                },
                new BindableNameValueObject<string, Ethnicity>()
                {
                    Name = StringResources.PatientDemographics_Ethnicity_Hispanic,
                    Value = Ethnicity.Hispanic
                },
                new BindableNameValueObject<string, Ethnicity>()
                {
                    Name = StringResources.PatientDemographics_Ethnicity_NotHispanic,
                    Value = Ethnicity.NotHispanic
                },
            };
            
            EducationLevels = new[]
            {
                new BindableNameValueObject<string, EducationLevel>()
                {
                    Name = StringResources.EducationLevels_Unknown,
                    Value = EducationLevel.Unknown
                },
                new BindableNameValueObject<string, EducationLevel>()
                {
                    Name = StringResources.EducationLevels_SomeDegree,
                    Value = EducationLevel.SomeDegree
                },
                new BindableNameValueObject<string, EducationLevel>()
                {
                    Name = StringResources.EducationLevels_BelowHighSchool,
                    Value = EducationLevel.BelowHighSchool
                },
                new BindableNameValueObject<string, EducationLevel>()
                {
                    Name = StringResources.EducationLevels_HighSchool,
                    Value = EducationLevel.HighSchool
                },
                new BindableNameValueObject<string, EducationLevel>()
                {
                    Name = "College",
                    Value = EducationLevel.College
                },
            };
            
            // "S" marks a single birth, and "A" to "H" mark the positions within a multiple birth.
            BirthOrders = new[]
            {
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_SingleBirth,
                    Value = "S"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_A,
                    Value = "A"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_B,
                    Value = "B"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_C,
                    Value = "C"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_D,
                    Value = "D"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_E,
                    Value = "E"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_F,
                    Value = "F"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_G,
                    Value = "G"
                },
                new BindableNameValueObject<string, string>()
                {
                    Name = StringResources.BirthOrders_MultipleBirth_H,
                    Value = "H"
                },
            };
            
            // No is listed before Yes, the reverse of the other yes/no lists. The values are plain
            // booleans, so null is not offered.
            PublicHealthServicesRejectedValues = new List<BindableNameValueObject<string, bool>>()
            {
                new BindableNameValueObject<string, bool>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_No_ComboBox_Item,
                    Value = false
                },
                new BindableNameValueObject<string, bool>()
                {
                    Name = QuareVel.ANNA.UserInterface.Resources.StringResources.Settings_Yes_ComboBox_Item,
                    Value = true
                },
            };
        }
        
        /// <summary>
        /// Returns the translation for languageCode, then for the fallback code, then any value. An
        /// empty dictionary yields null. A blank languageCode throws, but a null fallback code is
        /// not checked.
        /// </summary>
        private string GetTranslationOrDefault(
            IDictionary<string, string> dictionary, string languageCode, string fallbackLanguageCode)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
            if (string.IsNullOrWhiteSpace(languageCode))
            {
                throw new ArgumentNullException(nameof(languageCode));
            }

            // For example, with {"de": " ", "en": "Hearing"}, languageCode "de" and fallback "en",
            // the blank German entry is skipped and "Hearing" is returned.
            if (dictionary.ContainsKey(languageCode) &&
                !string.IsNullOrWhiteSpace(dictionary[languageCode]))
            {
                return dictionary[languageCode];
            }

            if (dictionary.ContainsKey(fallbackLanguageCode) &&
                !string.IsNullOrWhiteSpace(dictionary[fallbackLanguageCode]))
            {
                return dictionary[fallbackLanguageCode];
            }

            // Last resort: the first value in the dictionary's enumeration order, which may itself
            // be blank.
            return dictionary.Values.FirstOrDefault();
        }
        
        #region Number Masking

        /// <summary>
        /// Matches the literal characters slash, dot, dash and space. They are stripped from edited
        /// text before the mask is re-applied, so only entered characters are counted.
        /// </summary>
        private static readonly Regex
            MrnRegex = new Regex(@"\/|\.|-| ", RegexOptions.Singleline);

        #endregion
        #region Commands

        /// <summary>
        /// Backing fields for the lazily created commands above. Each stays null until its property
        /// is first read.
        /// </summary>
        private ICommand _closingDialogCommand;

        private ICommand _startLayoutCustomizationCommand;
        private ICommand _resetLayoutCustomizationCommand;

        private ICommand _saveCommand;
        private ICommand _cancelChangesCommand;

        private ICommand _setUnknownRisksToNoCommand;

        private ICommand _addCommentCommand;

        private ICommand _deleteCommentCommand;

        private ICommand _toggleRiskAssignCommand;

        private ICommand _openCommentPhotoWindowCommand;

        private ICommand _onCustomMaskCommand;
        
        #endregion
    }
}
