/*
 * Builds the patient list view model from its injected services and runs its logoff teardown,
 * layout save and cancel, and add or edit patient dialogs. The constructor checks every dependency
 * for null. It reads the user, application system and tracking configuration once, then resolves
 * services keyed by the tracking system. It creates the Data collection, which is handed to the
 * helper service and synchronized for access from other threads. Refresh and PrepareLogoff share
 * the cancellation source and _manualReset, so a running load is stopped and awaited before a new
 * load starts or services are disposed. Each demographics dialog runs in its own lifetime scope,
 * which is disposed when the dialog finishes closing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Data;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.DataPager;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Dto;
using QuareVel.ANNA.Dto.LayoutConfiguration;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.ANNA.Modules.Patient.Resources;
using QuareVel.ANNA.Modules.Patient.Services;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.Services.Contracts.DeviceSynchronizationManagement;
using QuareVel.ANNA.Services.Contracts.PatientManagement;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Dto.AudiologyTestManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.FeatureManagement;
using QuareVel.FreeTextCommentManagement.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.FieldConfigurations;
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
using QuareVel.TagManagement.Contracts.Services.PredefinedTags;
using QuareVel.Timer.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Printing.Services;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Wpf.Common.Converters;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using IDialogService=DevExpress.Mvvm.IDialogService;
using System.Collections.ObjectModel;
using System.Drawing;
using QuareVel.ANNA.UserInterface.Resources;
using EventArgs=System.EventArgs;
using QuareVel.UserManagement.Model.Authentication;
using Point = System.Windows.Point;
using StringResources = QuareVel.ANNA.Modules.Patient.Resources.StringResources;

namespace QuareVel.ANNA.Modules.Patient.ViewModels
{
	public partial class PatientListViewModel :
		ViewModelBase,
		IPatientListViewModel,
		IProvideAsyncViewModelInitialization,
		IProvidePrepareLogoff,
		IDisposable
	{
		private readonly ILogger _logger;
		/// <summary>
		/// Lock object passed to BindingOperations.EnableCollectionSynchronization for Data. Code
		/// on other threads that changes Data must lock this same object so WPF bindings read a
		/// consistent collection.
		/// </summary>
		private readonly object _syncLock = new();

		private readonly IWatchdogFactoryService _watchdogFactoryService;

		private readonly ITypeResolverService _typeResolverService;
		private readonly ILifetimeScopeService _lifetimeScopeService;

		private readonly IProvideSelectedPatientIdsService _patientIdSelectionService;
		private readonly ISearchPatientsService _patientSearchService;
		private readonly ISearchChangedPatientsService _changePatientsSearchService;
		private readonly ILoadPatientsOverviewService _patientOverviewLoadService;
		private readonly ILoadPredefinedCommentListService _loadPredefinedCommentListService;
		private readonly IProvideDtoPatientScreeningOverviewSummaryService _patientScreeningOverviewSummaryService;
		private readonly IDeletePatientService _deletePatientService;
		private readonly IDeletePatientAudiologyTestService _deletePatientAudiologyTestService;
		private readonly ISavePatientScreeningInformationService _savePatientScreeningInformationService;
		private readonly IExternalAlgoTestViewerViewModel _externalAlgoTestViewerViewModel;
		private readonly IPrintPreviewService _printPreviewService;
		private readonly ICreateReportParameterService _reportParameterCreationService;
		private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;
		private readonly IAddFreeTextCommentService _addFreeTextCommentService;
		private readonly IAddPredefinedCommentAssociationService _addPredefinedCommentAssociationService;
		private readonly IDeleteFreeTextCommentService _deleteFreeTextCommentsService;
		private readonly IDeletePredefinedCommentAssociationService _deletePredefinedCommentAssociationService;
		private readonly ILoadPredefinedTagService _loadPredefinedTagsService;
		private readonly IProvideDateTimeInformation _dateTimeProviderService;
		private readonly IProvideOpenFileDialogService _openFileDialogProviderService;
		private readonly IMessagingContainerManagerService _messagingContainerManagerService;
		private readonly IProvideDeviceSynchronizationSummaryResultMapping _deviceSynchronizationSummaryResultMappingService;
		private readonly IProvideUnhandledExceptionHelperService _unhandledExceptionHelperService;
		private readonly ICommentPhotoViewModel _commentPhotoViewModel;

		private readonly ILoadConfigurationService<MedicalRecordNumberConfiguration> _loadMedicalRecordNumberConfigurationService;
		private readonly ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> _loadSystemConfigurationService;
		private readonly ILoadConfigurationService<PatientListUiLayoutConfiguration> _loadPatientListUiLayoutConfigurationService;
		private readonly ISaveConfigurationService<PatientListUiLayoutConfiguration> _savePatientListUiLayoutConfigurationService;
		private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
		private readonly ILoadConfigurationService<DtoPatientManagementConfiguration> _patientManagementConfigurationLoadService;
		private readonly ILoadConfigurationService<FeatureConfiguration> _featureConfigurationLoadService;
		private readonly ILoadTrackingPatientFieldConfigurationSetService _loadTrackingPatientFieldConfigurationSetService;
		private readonly IProvidePatientDataLoadOptionsService<DataLoadOption> _patientDataLoadOptionsProviderService;
		private readonly ILoadUserListService _loadActiveUserListService;
		private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserProfileManagementConfigurationService;
		private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
		private readonly PatientListViewHelperService _patientListViewHelperService;
		private readonly IProvideFileSaveAsDialogService _fileSaveDialogService;
		private readonly IEnumerableExtensionsService _enumerableService;

		private readonly BitmapToBitmapImageConverter _bitmapToBitmapImageConverter = new();

		private readonly QuareVel.ApplicationManagement.Model.ApplicationSystem _applicationSystem;

		/// <summary>
		/// File-name patterns keyed by application system; only Plus, Mk6 and Path have an entry.
		/// </summary>
		private readonly Dictionary<ApplicationSystem, string> _externalDataFileSuffixDictionary = new()
		{
			{ApplicationSystem.Plus , "*.nat" },
			{ApplicationSystem.Mk6, "*.bin" },
			{ApplicationSystem.Path, "*.pathme" }
		};
		/// <summary>
		/// Test-loading tasks collected from concurrent producers. PrepareLogoff waits for and
		/// disposes each of them before services are torn down.
		/// </summary>
		private readonly ConcurrentBag<Task> _loadTestTasks = new();
		/// <summary>
		/// Created signaled, so the first Refresh or PrepareLogoff does not block. Both wait on it
		/// after cancelling, so they proceed only once it is set again.
		/// </summary>
		private readonly ManualResetEventSlim _manualReset = new(true);
		private readonly IProvideAvailableApplicationReportsService _reportProviderService;

		private int _currentReportSelectionRowHandle;
		private AuthenticationUserInformation _currentUser;
		/// <summary>
		/// Factory-default layout buffers. CancelChanges falls back to these when no customized
		/// layout is stored for that part.
		/// </summary>
		private byte[] _uiFactoryPatientGridLayout;
		private byte[] _uiFactoryTestGridLayout;
		private byte[] _uiFactoryFormLayout;
		/// <summary>
		/// Tracking system id read once in the constructor; it is the key used to resolve
		/// tracking-specific services.
		/// </summary>
		private Guid? _configuredTrackingSystemSignature;
		private ImageSource _currentPatientPhotoSource;
		private ImageSource _currentPatientPhotoPreviewSource;
		private PatientListViewItemModel _currentPatient;
		private PatientListViewItemModel _patientEntitySelectedItem;
		private IDialogService _patientDemographicsDialogService;
		/// <summary>
		/// Cancelled by Refresh and PrepareLogoff to stop an ongoing load. PrepareLogoff disposes
		/// it and sets it to null, so later uses go through the null-conditional operator.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;
		private CancellationToken _cancellationToken;
		private Point? _dragStart;
		private IProvideTestTypeName _audiologyTestTypeNameService;
		/// <summary>
		/// Stays null when no implementation is resolvable for the configured tracking system, so
		/// every use must allow for null.
		/// </summary>
		private IProvideDataExchangeTestImageRawDataService _s4HDataExchangeTestImageRawDataProviderService;
		private DtoPatientManagementConfiguration _patientManagementConfiguration;

		/// <summary>
		/// Null when the system supports data load options and none has been chosen yet. Otherwise
		/// it is fixed to WithAudiologyData in the constructor.
		/// </summary>
		private DataLoadOption? _selectedSearchOption;

		private bool _showHearingAcuity;
		private bool _saveMasterListLayout;
		private bool _supportWorkingList;
		private bool _RibbonControlIsSimplified;
		private bool _configureScreeningInformation;
		private bool _isReportPrintingInProgress;
		private bool _isCommentsVisible;
		private bool _isImageQualityPointRemarksVisible;
		private bool _isExpanded;
		private bool _isLoadingData;

		/// <summary>
		/// The order of the steps matters: null checks and field assignment run first, then the
		/// one-time configuration reads, then service resolution that depends on
		/// _configuredTrackingSystemSignature, and Data is created before it is shared with the
		/// helper service. Any null dependency throws ArgumentNullException before any state is
		/// built.
		/// </summary>
		public PatientListViewModel(
			ILogFactoryService logFactoryService,
			ITypeResolverService typeResolverService,
			ILifetimeScopeService lifetimeScopeService,
			IProvideSelectedPatientIdsService patientIdSelectionService,
			ISearchPatientsService patientSearchService,
			ISearchChangedPatientsService changePatientsSearchService,
			ILoadPatientsOverviewService patientOverviewLoadService,
			IProvideDtoPatientScreeningOverviewSummaryService patientScreeningOverviewSummaryService,
			ILoadPredefinedCommentListService loadPredefinedCommentListService,
			IDeletePatientService deletePatientService,
			IDeletePatientAudiologyTestService deletePatientAudiologyTestService,
			ISavePatientScreeningInformationService savePatientScreeningInformationService,
			IExternalAlgoTestViewerViewModel externalAlgoTestViewerViewModel,
			IPrintPreviewService printPreviewService,
			ICreateReportParameterService reportParameterCreationService,
			IVerifyAccessPermissionService verifyAccessPermissionService,
			IUserManagementSystemInformationService userManagementSystemInformationService,
			IAddFreeTextCommentService addFreeTextCommentService,
			IAddPredefinedCommentAssociationService addPredefinedCommentAssociationService,
			IDeleteFreeTextCommentService deleteFreeTextCommentsService,
			IDeletePredefinedCommentAssociationService deletePredefinedCommentAssociationService,
			ILoadPredefinedTagService loadPredefinedTagsService,
			IProvideDateTimeInformation dateTimeProviderService,
			IProvideOpenFileDialogService openFileDialogProviderService,
			IMessagingContainerManagerService messagingContainerManagerService,
			IProvideDeviceSynchronizationSummaryResultMapping deviceSynchronizationSummaryResultMappingService,
			IApplicationSystemInformationService applicationSystemInformationService,
			IProvideUnhandledExceptionHelperService unhandledExceptionHelperService,
			ICommentPhotoViewModel commentPhotoViewModel,
			ILoadConfigurationService<MedicalRecordNumberConfiguration> loadMedicalRecordNumberConfigurationService,
			ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
			ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService,
			ILoadConfigurationService<PatientListUiLayoutConfiguration> loadPatientListUiLayoutConfigurationService, 
			ISaveConfigurationService<PatientListUiLayoutConfiguration> savePatientListUiLayoutConfigurationService, 
			ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService, 
			ILoadConfigurationService<DtoPatientManagementConfiguration> patientManagementConfigurationLoadService, 
			ILoadConfigurationService<FeatureConfiguration> featureConfigurationLoadService, 
			ILoadTrackingPatientFieldConfigurationSetService loadTrackingPatientFieldConfigurationSetService,
			IProvideMessageIdInformationService[] messageInformationProviders,
			IProvidePatientDataLoadOptionsService<DataLoadOption> patientDataLoadOptionsProviderService,
			ILoadUserListService loadActiveUserListService,
			ILoadConfigurationService<UserManagementConfiguration> loadUserProfileManagementConfigurationService,
			IEntityDeserializationProviderService<string> deserializationProviderService,
			PatientListViewHelperService patientListViewHelperService,
			IProvideFileSaveAsDialogService fileSaveDialogService,
			IWatchdogFactoryService watchdogFactoryService,
			IEnumerableExtensionsService enumerableService,
			IProvideAvailableApplicationReportsService applicationReportProviderService)
		{
			// These four services are used only within the constructor and are not stored, so they
			// are checked explicitly rather than through ?? assignment.
			if (userManagementSystemInformationService == null)
				throw new ArgumentNullException(nameof(userManagementSystemInformationService));

			if (loadTrackingSystemConfigurationService == null)
				throw new ArgumentNullException(nameof(loadTrackingSystemConfigurationService));

			if (applicationSystemInformationService == null)
				throw new ArgumentNullException(nameof(applicationSystemInformationService));

			if (logFactoryService == null)
				throw new ArgumentNullException(nameof(logFactoryService));

			// From here each stored dependency is assigned and null-checked in one expression, so
			// a null argument throws before the field is set.
			_typeResolverService = typeResolverService ??
				throw new ArgumentNullException(nameof(typeResolverService));

			_lifetimeScopeService = lifetimeScopeService ??
				throw new ArgumentNullException(nameof(lifetimeScopeService));

			_patientIdSelectionService = patientIdSelectionService ??
				throw new ArgumentNullException(nameof(patientIdSelectionService));

			_patientSearchService = patientSearchService ??
				throw new ArgumentNullException(nameof(patientSearchService));

			_changePatientsSearchService = changePatientsSearchService ??
				throw new ArgumentNullException(nameof(changePatientsSearchService));

			_patientOverviewLoadService = patientOverviewLoadService ??
				throw new ArgumentNullException(nameof(patientOverviewLoadService));

			_patientScreeningOverviewSummaryService = patientScreeningOverviewSummaryService ??
				throw new ArgumentNullException(nameof(patientScreeningOverviewSummaryService));

			_loadPredefinedCommentListService = loadPredefinedCommentListService ??
				throw new ArgumentNullException(nameof(loadPredefinedCommentListService));

			_deletePatientService = deletePatientService ??
				throw new ArgumentNullException(nameof(deletePatientService));

			_deletePatientAudiologyTestService = deletePatientAudiologyTestService ??
				throw new ArgumentNullException(nameof(deletePatientAudiologyTestService));

			_savePatientScreeningInformationService = savePatientScreeningInformationService ??
				throw new ArgumentNullException(nameof(savePatientScreeningInformationService));

			_externalAlgoTestViewerViewModel = externalAlgoTestViewerViewModel ??
				throw new ArgumentNullException(nameof(externalAlgoTestViewerViewModel));
				
			_printPreviewService = printPreviewService ??
				throw new ArgumentNullException(nameof(printPreviewService));

			_reportParameterCreationService = reportParameterCreationService ??
				throw new ArgumentNullException(nameof(reportParameterCreationService));

			_verifyAccessPermissionService = verifyAccessPermissionService ??
				throw new ArgumentNullException(nameof(verifyAccessPermissionService));

			_addFreeTextCommentService = addFreeTextCommentService ??
				throw new ArgumentNullException(nameof(addFreeTextCommentService));

			_addPredefinedCommentAssociationService = addPredefinedCommentAssociationService ??
				throw new ArgumentNullException(nameof(addPredefinedCommentAssociationService));

			_deleteFreeTextCommentsService = deleteFreeTextCommentsService ??
				throw new ArgumentNullException(nameof(deleteFreeTextCommentsService));

			_deletePredefinedCommentAssociationService = deletePredefinedCommentAssociationService ??
				throw new ArgumentNullException(nameof(deletePredefinedCommentAssociationService));

			_loadPredefinedTagsService = loadPredefinedTagsService ??
				throw new ArgumentNullException(nameof(loadPredefinedTagsService));

			_dateTimeProviderService = dateTimeProviderService ??
				throw new ArgumentNullException(nameof(dateTimeProviderService));

			_openFileDialogProviderService = openFileDialogProviderService ??
				throw new ArgumentNullException(nameof(openFileDialogProviderService));

			_messagingContainerManagerService = messagingContainerManagerService ??
				throw new ArgumentNullException(nameof(messagingContainerManagerService));

			_patientListViewHelperService = patientListViewHelperService ??
				throw new ArgumentNullException(nameof(patientListViewHelperService));

			_deviceSynchronizationSummaryResultMappingService = deviceSynchronizationSummaryResultMappingService ??
				throw new ArgumentNullException(nameof(deviceSynchronizationSummaryResultMappingService));


			_unhandledExceptionHelperService = unhandledExceptionHelperService ??
				throw new ArgumentNullException(nameof(unhandledExceptionHelperService));

			_commentPhotoViewModel = commentPhotoViewModel ??
				throw new ArgumentNullException(nameof(commentPhotoViewModel));

			_loadMedicalRecordNumberConfigurationService = loadMedicalRecordNumberConfigurationService ??
				throw new ArgumentNullException(nameof(loadMedicalRecordNumberConfigurationService));

			_loadSystemConfigurationService = loadSystemConfigurationService ??
				throw new ArgumentNullException(nameof(loadSystemConfigurationService));

			_loadPatientListUiLayoutConfigurationService = loadPatientListUiLayoutConfigurationService ??
				throw new ArgumentNullException(nameof(loadPatientListUiLayoutConfigurationService));

			_savePatientListUiLayoutConfigurationService = savePatientListUiLayoutConfigurationService ??
				throw new ArgumentNullException(nameof(savePatientListUiLayoutConfigurationService));

			_loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ??
				throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));

			_patientManagementConfigurationLoadService = patientManagementConfigurationLoadService ??
				throw new ArgumentNullException(nameof(patientManagementConfigurationLoadService));

			_featureConfigurationLoadService = featureConfigurationLoadService ??
				throw new ArgumentNullException(nameof(featureConfigurationLoadService));

			_loadTrackingPatientFieldConfigurationSetService = loadTrackingPatientFieldConfigurationSetService ??
				throw new ArgumentNullException(nameof(loadTrackingPatientFieldConfigurationSetService));

			_messageInformationProviders = messageInformationProviders ??
				throw new ArgumentNullException(nameof(messageInformationProviders));

			_patientDataLoadOptionsProviderService = patientDataLoadOptionsProviderService ??
				throw new ArgumentNullException(nameof(patientDataLoadOptionsProviderService));

			_loadActiveUserListService = loadActiveUserListService ??
				throw new ArgumentNullException(nameof(loadActiveUserListService));

			_loadUserProfileManagementConfigurationService = loadUserProfileManagementConfigurationService ??
				throw new ArgumentNullException(nameof(loadUserProfileManagementConfigurationService));

			_deserializationProviderService = deserializationProviderService ??
				throw new ArgumentNullException(nameof(deserializationProviderService));

			_fileSaveDialogService = fileSaveDialogService ??
				throw new ArgumentNullException(nameof(fileSaveDialogService));

			_watchdogFactoryService = watchdogFactoryService ??
				throw new ArgumentNullException(nameof(watchdogFactoryService));

			_enumerableService = enumerableService ??
				throw new ArgumentNullException(nameof(enumerableService));

			_reportProviderService = applicationReportProviderService ??
				throw new ArgumentNullException(nameof(applicationReportProviderService));

			// The logger is created only after all arguments have been validated.
			_logger = logFactoryService.Create(Constants.LoggerName);

			// Builds one ribbon button per available report, each bound to
			// OpenReportPrintPreviewCommand with the report Id as the command parameter. Buttons
			// whose content is null or empty are filtered out, so a report with an empty name gets
			// no button.
			ReportTypes = _reportProviderService?.Get()
				.Select(rp => new RibbonBarButtonItem(rp.ReportName)
				{
					Glyph = GetImageSource(IconResources.Print_Test),
					Command = OpenReportPrintPreviewCommand,
					CommandParameter = rp.Id
				}).Where(m => !string.IsNullOrEmpty(m.Content?.ToString()));

			// Display names for each removal reason. Every PatientToDoListRemovalReason value must
			// have an entry here, because the lookup below indexes this dictionary directly and a
			// missing key throws KeyNotFoundException when the sequence is enumerated.
			var removalReasonNames = new Dictionary<PatientToDoListRemovalReason, string>
			{
				{PatientToDoListRemovalReason.Discharged, StringResources.WorkListRemovalReason_Discharged},
				{PatientToDoListRemovalReason.Refused, StringResources.WorkListRemovalReason_Refused},
				{PatientToDoListRemovalReason.Other, StringResources.WorkListRemovalReason_Other}
			};

			// Turns every enum value into a bindable name/value pair. For example, Refused becomes
			// a pair of the WorkListRemovalReason_Refused text and the Refused value.
			PatientOnWorkListRemovalReasons =
				Enum.GetValues(typeof(PatientToDoListRemovalReason))
					.Cast<PatientToDoListRemovalReason>()
					.Select(reason =>
						new BindableNameValueObject<string, PatientToDoListRemovalReason>(
							                                                                 removalReasonNames[
								                                                                 reason],
							                                                                 reason));

			// The current user, application system and tracking configuration are read once here.
			// Changes made to them later are not seen by this instance.
			_currentUser = userManagementSystemInformationService.AuthenticationUserInformation;
			_applicationSystem = applicationSystemInformationService.Get().ApplicationSystem;
			// Load() is dereferenced directly, so the loaded tracking configuration must not be
			// null.
			_configuredTrackingSystemSignature = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;

			// Always yields a test-type name provider: the one registered for this tracking
			// system, or the factory default when none is registered.
			_audiologyTestTypeNameService = _typeResolverService
				.ResolveOrFactoryDefault<IProvideTestTypeName>(
					_configuredTrackingSystemSignature);

			// Resolved only when registered for this tracking system, so that Resolve is never
			// called for a missing registration.
			if (_typeResolverService.IsResolvable<IProvideDataExchangeTestImageRawDataService>(
				_configuredTrackingSystemSignature))
			{
				_s4HDataExchangeTestImageRawDataProviderService =
					_typeResolverService.Resolve<IProvideDataExchangeTestImageRawDataService>(
						_configuredTrackingSystemSignature);
			}

			ExpandedTests = new ObservableCollection<PatientTestListViewItemModel>();
			PatientSearchItem = new PatientSearchItemModel();

			// The capabilities may be null; each flag then falls back to false through ?? false.
			var customization = applicationSystemInformationService.Get().SystemConfigurationCapabilities;

			SupportWorkingList = customization?.SupportsPatientWorkingList ?? false;
			RibbonControlIsSimplified = customization?.UseSimplifiedRibbon ?? false;

			// For example, when SupportsPatientDataLoadOptions is true the option starts as null
			// and the user picks one. When it is false or the capabilities are null, loading
			// always uses WithAudiologyData.
			SelectedSearchOption = (customization?.SupportsPatientDataLoadOptions == true)
									   ? default(DataLoadOption?)
									   : DataLoadOption.WithAudiologyData;

			// The default view wraps Data, so filtering and sorting through
			// PatientDataCollectionView leave the underlying collection unchanged.
			Data = new ObservableCollection<PatientListViewItemModel>();
			PatientDataCollectionView = CollectionViewSource.GetDefaultView(Data);

			// Without this registration, changing Data from a thread other than the UI thread
			// while it is bound would throw, because WPF rejects cross-thread changes to a bound
			// collection.
			BindingOperations.EnableCollectionSynchronization(Data, _syncLock);

			// The helper receives the same Data instance before its compact-mode filters are
			// built, so the filters act on the collection the grid shows.
			_patientListViewHelperService.Data = Data;
			CompactModeFilterItems = _patientListViewHelperService.GetCompactModeFilters();

			// This subscription is removed in PrepareLogoff; without that removal the messaging
			// service would keep this view model reachable.
			_messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;
		}

		/// <summary>
		/// Blocks the calling thread until loading has stopped: it cancels first so running tasks
		/// can end, waits on each test task, then waits on _manualReset. The type resolver,
		/// lifetime scope and print preview service are disposed only after all of that, so no
		/// running load touches a disposed service.
		/// </summary>
		public void PrepareLogoff()
		{
			IsReadyToLogoff = true;
			// Cancels before waiting; a load that observes the token can then finish, so the waits
			// below can return.
			_cancellationTokenSource?.Cancel();

			// Task.Dispose is called only after Wait, since disposing a task that has not
			// completed throws.
			if (_loadTestTasks?.Any() == true)
			{
				foreach (var task in _loadTestTasks)
				{
					task?.Wait();
					task?.Dispose();
				}
			}

			// Unsubscribed before disposal so no summary event reaches a view model whose services
			// are being torn down.
			_messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;
			_cancellationTokenSource?.Dispose();
			_cancellationTokenSource = null;
			// Waits until any running load has signaled completion before the resolver and scope
			// it may use are disposed.
			_manualReset?.Wait();
			_typeResolverService.Dispose();
			_lifetimeScopeService.Dispose();
			_printPreviewService?.Dispose();
		}
		
		/// <summary>
		/// Does nothing outside layout-customization mode. The form layout is always captured,
		/// while the grid layouts are stored only when SaveMasterListLayout is set and are cleared
		/// otherwise.
		/// </summary>
		private void SaveChanges()
		{
			if (!IsLayoutCustomization)
				return;

			// A configuration object is created on first save if none was loaded, so the save
			// below always has an object to persist.
			_uiLayoutConfiguration ??= new PatientListUiLayoutConfiguration();
			_uiLayoutConfiguration.CustomizedFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();

			if (SaveMasterListLayout)
			{
				_uiLayoutConfiguration.CustomizedPatientGridLayout = PatientGridControlSaveRestoreService?.SaveLayoutToBuffer();
				_uiLayoutConfiguration.CustomizedTestGridLayout = TestGridControlSaveRestoreService?.SaveLayoutToBuffer();
			}
			else
			{
				// Clearing the grid layouts makes CancelChanges and later restores fall back to
				// the factory grid layouts.
				_uiLayoutConfiguration.CustomizedPatientGridLayout = null;
				_uiLayoutConfiguration.CustomizedTestGridLayout = null;
			}

			// Persists the configuration before leaving customization mode, so the stored layout
			// matches what is on screen.
			_savePatientListUiLayoutConfigurationService.Save(_uiLayoutConfiguration);

			FinalizeLayoutCustomization();
		}

		/// <summary>
		/// Reverts each of the three layouts separately: the customized buffer if it has bytes,
		/// otherwise the factory buffer if it has bytes, otherwise that layout is left as it is.
		/// </summary>
		private void CancelChanges()
		{
			if (IsLayoutCustomization == false)
				return;

			// With no stored configuration nothing is restored, but customization mode is still
			// ended by the call at the end of this method.
			if (_uiLayoutConfiguration != null)
			{
				if (_uiLayoutConfiguration.CustomizedFormLayout?.Any() == true) // Restore saved layout
				{
					LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
					FinalizeLayoutCustomization();
				}
				else if (_uiFactoryFormLayout?.Any()==true) // Restore factory default layout
				{
					LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
					FinalizeLayoutCustomization();
				}
				
				if (_uiLayoutConfiguration.CustomizedPatientGridLayout?.Any() == true) // Restore saved layout
				{
					PatientGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedPatientGridLayout);
				}
				else if (_uiFactoryPatientGridLayout?.Any()==true) // Restore factory default layout
				{
					PatientGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryPatientGridLayout);
				}

				if (_uiLayoutConfiguration.CustomizedTestGridLayout?.Any() == true) // Restore saved layout
				{
					TestGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedTestGridLayout);
				}
				else if (_uiFactoryTestGridLayout?.Any()==true) // Restore factory default layout
				{
					TestGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryTestGridLayout);
				}
			}

			// Runs in every path that gets past the early return, including after the form-layout
			// branches have already called it.
			FinalizeLayoutCustomization();
		}

		/// <summary>
		/// Opens the demographics dialog for a new patient. The view model comes from a child
		/// lifetime scope that lives until the dialog finishes closing.
		/// </summary>
		private void AddItem()
		{
			// A per-dialog scope, so services resolved for the dialog are released together when
			// it closes.
			var lifetimeServiceScope = _lifetimeScopeService.CreateLifetimeScope("AddItem");

			var patientDemographicsViewModel = lifetimeServiceScope.Resolve<IPatientDemographicsViewModel>();

			// The scope is disposed only in this handler; if FinishedClosing never fires, the
			// scope and its services stay alive. A full Refresh follows, since the new patient's
			// id is not read back.
			patientDemographicsViewModel.FinishedClosing += (_, _) =>
			{
				lifetimeServiceScope.Dispose();
				Refresh();
			};

			// A null parameter marks a new record, unlike EditItem, which passes the selected
			// patient's id.
			patientDemographicsViewModel.ViewModelParameter = null;

			PatientDemographicsDialogService.ShowDialog(null, StringResources.PatientDemographics_NewPatient_DialogTitle, patientDemographicsViewModel);
		}

		/// <summary>
		/// Cancels any ongoing load and waits for it to signal completion before starting a new
		/// Load, so two loads never fill Data at once. It blocks the calling thread while waiting.
		/// </summary>
		private void Refresh()
		{
			_cancellationTokenSource?.Cancel();
			// If a load is running and never sets _manualReset, this wait does not return.
			_manualReset?.Wait();

			Load();
		}

		/// <summary>
		/// Returns without opening the dialog when no patient is selected. The row event argument
		/// itself is not read; the patient comes from CurrentPatient.
		/// </summary>
		private void EditItem(RowDoubleClickEventArgs item)
		{
			if (CurrentPatient == null)
				return;

			// A per-dialog scope, as in AddItem, disposed when the dialog finishes closing.
			var lifetimeServiceScope = _lifetimeScopeService.CreateLifetimeScope("EditItem");

			var patientDemographicsViewModel = lifetimeServiceScope.Resolve<IPatientDemographicsViewModel>();

			patientDemographicsViewModel.FinishedClosing += (_, _) =>
			{
				lifetimeServiceScope.Dispose();

				// The dialog leaves the patient id in ViewModelParameter when it finishes. Only
				// that patient is updated through NotifyChangeToPatient instead of a full Refresh,
				// and nothing is updated when the parameter is null.
				Guid? modifiedPatientId = patientDemographicsViewModel.ViewModelParameter;

				if (modifiedPatientId.HasValue)
					NotifyChangeToPatient(modifiedPatientId.Value, true);
			};

			// The selected patient's id tells the dialog which record to edit, and the patient
			// summary serves as the dialog title.
			patientDemographicsViewModel.ViewModelParameter = CurrentPatient?.PatientId;

			PatientDemographicsDialogService.ShowDialog(null, CurrentPatient?.PatientSummary, patientDemographicsViewModel);
		}
	}
}
