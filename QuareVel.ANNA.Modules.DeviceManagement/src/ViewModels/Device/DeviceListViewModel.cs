/*
 * Drives a device-management list screen. It loads sites, facilities, users, shared Algo and
 * QScreen settings and the instruments filtered by those facilities and users, then builds one
 * editable row per instrument, each with its own checklist of users and facilities. Saving goes
 * from SaveItemChanges to SaveChangesAsync, which turns the selected row into an Instrument plus
 * association lists and calls add or update, and then copies the shared settings values onto every
 * other row. Deleting removes new rows locally and persisted rows through the delete service
 * first. A refresh command and a messaging event both rerun InitializeAsync, and the fields filled
 * during initialization (the checklist templates and cached settings) must exist before AddItem
 * can run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.DeviceManagement.Models.Device;
using QuareVel.ANNA.Modules.DeviceManagement.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceManagement;
using QuareVel.JALROVEX.Model.DeviceManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.InstrumentManagement;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.InstrumentManagement.Contracts.Services;
using QuareVel.InstrumentManagement.Model;
using QuareVel.InstrumentManagement.Model.Platform.Algo;
using QuareVel.InstrumentManagement.Model.Platform.QScreen;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.SiteManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Common;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Device
{
    /// <summary>
    /// List view model whose rows are DeviceListViewItemModel objects. It also implements
    /// IDisposable so that its messaging subscription and last cancellation source can be released.
    /// </summary>
    public class DeviceListViewModel : ListViewModelBase<DeviceListViewItemModel>, IDeviceListViewModel, IDisposable
    {
        private readonly ILoadInstrumentListService _loadInstrumentListService;
        private readonly ISaveInstrumentService _saveInstrumentService;
        private readonly IDeleteInstrumentService _deleteInstrumentService;
        private readonly ILoadSiteListService _loadSiteListService;
        private readonly ILoadFacilityListService _loadFacilityListService;
        private readonly ILoadUserListService _loadUserListService;
        private readonly ILoadConfigurationService<AlgoCommonSettings> _loadAlgoCommonSettingsService;
        private readonly IProvideInstrumentFactoryService _instrumentFactoryService;
        private readonly IMessagingContainerManagerService _messagingContainerManagerService;
        private readonly IProvideDeviceCapabilitiesService _deviceCapabilitiesService;
        /// <summary>
        /// Searched by message category in GetMessageTextOrDefault to turn a failure message id
        /// into display text.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
        private readonly ILoadConfigurationService<QScreenConfigurationSettings> _loadQScreenConfigurationSettingsService;
        /// <summary>
        /// Used only in the constructor, to decide which platform-specific settings the screen
        /// shows.
        /// </summary>
        private readonly IProvideApplicationBrandingApplicationDevicePlatformMappingService<ApplicationSystem, ApplicationDevicePlatform> _applicationDevicePlatformMappingService;
        /// <summary>
        /// Loaded during initialization and handed to every row. It is replaced after a save that
        /// sent new Algo settings, so rows added later start from the saved values.
        /// </summary>
        private AlgoCommonSettings _algoCommonSettings;
        /// <summary>
        /// Loaded during initialization and handed to every row. Unlike the Algo settings, nothing
        /// in this class replaces it after a save.
        /// </summary>
        private QScreenConfigurationSettings _qScreenConfigurationSettings;
        /// <summary>
        /// Replaced by each delete, save and refresh. Dispose cancels and disposes whichever source
        /// was created last.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Set at the end of Dispose so that a second call returns at once.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Saving is allowed if the base permission check passes or if the user has the permission
        /// to maintain individual device entities. Either one is enough.
        /// </summary>
        public override bool UserHasSavePermission => base.UserHasSavePermission || VerifyAccessPermissionService.HasPermission(InstrumentManagementPermissions.MaintainIndividualDeviceEntities);

        /// <summary>
        /// Exposes the base permission result on its own, without the extra individual-device
        /// permission that UserHasSavePermission also accepts.
        /// </summary>
        public bool GeneralUserHasSavePermission => base.UserHasSavePermission;

        /// <summary>
        /// Saving and adding both need the same add-and-edit permission. Deleting needs its own
        /// delete permission.
        /// </summary>
        protected override Guid? UserSavePermission => InstrumentManagementPermissions.AddAndEditInstruments;

        protected override Guid? UserAddPermission => InstrumentManagementPermissions.AddAndEditInstruments;

        protected override Guid? UserDeletePermission => InstrumentManagementPermissions.DeleteInstruments;

        /// <summary>
        /// Set once in the constructor from the platform list of the running application system,
        /// and never changed afterwards.
        /// </summary>
        public bool ShowAlgo7IRelatedPlatformSettings { get; private set; }

        public bool ShowQScreenRelatedPlatformSettings { get; private set; }

        /// <summary>
        /// Template entries, one per loaded facility, built during initialization. Every row gets
        /// new objects created from these, so check state is never shared between rows. The list is
        /// null until initialization has run.
        /// </summary>
        private List<BindableCheckListObject<Guid>> BaseFacilityList { get; set; }

        /// <summary>
        /// Template entries, one per loaded user, holding the login name and user id. Each row
        /// copies them the same way as the facility templates.
        /// </summary>
        private List<BindableCheckListObject<Guid>> BaseLoginNameList { get; set; }

        /// <summary>
        /// Site choices whose display text is the site name followed by its code in brackets,
        /// sorted by that text. For example, name "North" with code "N1" shows as "North [N1]".
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Guid?>> Sites
        {
            // The getter and setter go through the base class property store, so assigning a new
            // list raises a change notification for bindings.
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, Guid?>>>(() => Sites); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, Guid?>>>(() => Sites, value); }
        }

        /// <summary>
        /// Choices for the result-term setting. The same list instance is passed into every row
        /// built afterwards.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, string>> ResultTerms
        {
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => ResultTerms); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => ResultTerms, value); }
        }

        /// <summary>
        /// Choices for the data deletion rule, which is one of the values shared across all rows
        /// when saving.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, InstrumentDataDeletionRule>> Deletions
        {
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, InstrumentDataDeletionRule>>>(() => Deletions); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, InstrumentDataDeletionRule>>>(() => Deletions, value); }
        }

        /// <summary>
        /// The value type is nullable so a row can hold no mains frequency selection while still
        /// binding to this list.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>> MainsFrequencies
        {
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>>>(() => MainsFrequencies); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>>>(() => MainsFrequencies, value); }
        }

        /// <summary>
        /// Choices for the auto-start setting, passed into every row together with ResultTerms and
        /// TeFitAssistants.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, string>> AbrAutoStarts
        {
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => AbrAutoStarts); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => AbrAutoStarts, value); }
        }

        public IEnumerable<BindableNameValueObject<string, string>> TeFitAssistants
        {
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => TeFitAssistants); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, string>>>(() => TeFitAssistants, value); }
        }

        /// <summary>
        /// Yes and No entries for boolean settings, mapped to true and false.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, bool>> BooleanValues
        {
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, bool>>>(() => BooleanValues); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, bool>>>(() => BooleanValues, value); }
        }

        /// <summary>
        /// Choices for the open-session concept. This value is saved through the QScreen settings
        /// rather than on the instrument.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, OpenSessionConceptType>> OpenSessionConceptOptions
        {
            get { return GetProperty<IEnumerable<BindableNameValueObject<string, OpenSessionConceptType>>>(() => OpenSessionConceptOptions); }
            private set { SetProperty<IEnumerable<BindableNameValueObject<string, OpenSessionConceptType>>>(() => OpenSessionConceptOptions, value); }
        }

        /// <summary>
        /// The command is created on first access. It can execute only when IsRefreshAvailable
        /// allows it, and running it calls Refresh.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new DelegateCommand(Refresh, IsRefreshAvailable));
        private ICommand _refreshCommand;

        #region Constructors

        /// <summary>
        /// Stores the services after checking them for null, sets the two platform flags, and
        /// subscribes to the messaging event. Dispose removes that subscription.
        /// </summary>
        public DeviceListViewModel(
            ILogFactoryService logFactoryService,
            ILoadInstrumentListService loadInstrumentListService,
            ISaveInstrumentService saveInstrumentService,
            IDeleteInstrumentService deleteInstrumentService,
            ILoadSiteListService loadSiteListService,
            ILoadFacilityListService loadFacilityListService,
            ILoadUserListService loadUserListService,
            ILoadConfigurationService<AlgoCommonSettings> loadAlgoCommonSettingsService,
            ILoadConfigurationService<QScreenConfigurationSettings> loadQScreenConfigurationSettingsService,
            IProvideInstrumentFactoryService instrumentFactoryService,
            IVerifyAccessPermissionService verifyAccessPermissionService,
            IMessagingContainerManagerService messagingContainerManagerService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideDeviceCapabilitiesService deviceCapabilitiesService,
            IProvideApplicationBrandingApplicationDevicePlatformMappingService<ApplicationSystem, ApplicationDevicePlatform> applicationDevicePlatformMappingService,
            IProvideMessageIdInformationService[] messageInformationProviders,
            ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
            ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
            ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService)
            : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
        {
            // The base constructor has already received this argument by the time this check runs,
            // because base constructors execute before the body.
            if (verifyAccessPermissionService == null)
            {
                throw new ArgumentNullException(nameof(verifyAccessPermissionService));
            }

            _loadInstrumentListService = loadInstrumentListService ?? throw new ArgumentNullException(nameof(loadInstrumentListService));
            _saveInstrumentService = saveInstrumentService ?? throw new ArgumentNullException(nameof(saveInstrumentService));
            _deleteInstrumentService = deleteInstrumentService ?? throw new ArgumentNullException(nameof(deleteInstrumentService));
            _loadSiteListService = loadSiteListService ?? throw new ArgumentNullException(nameof(loadSiteListService));
            _loadFacilityListService = loadFacilityListService ?? throw new ArgumentNullException(nameof(loadFacilityListService));
            _loadUserListService = loadUserListService ?? throw new ArgumentNullException(nameof(loadUserListService));
            _loadAlgoCommonSettingsService = loadAlgoCommonSettingsService ?? throw new ArgumentNullException(nameof(loadAlgoCommonSettingsService));
            _loadQScreenConfigurationSettingsService = loadQScreenConfigurationSettingsService ?? throw new ArgumentNullException(nameof(loadQScreenConfigurationSettingsService));
            _instrumentFactoryService = instrumentFactoryService ?? throw new ArgumentNullException(nameof(instrumentFactoryService));
            _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));
            _deviceCapabilitiesService = deviceCapabilitiesService ?? throw new ArgumentNullException(nameof(deviceCapabilitiesService));
            _applicationDevicePlatformMappingService = applicationDevicePlatformMappingService ?? throw new ArgumentNullException(nameof(applicationDevicePlatformMappingService));
            _messageInformationProviders = messageInformationProviders ?? throw new ArgumentNullException(nameof(messageInformationProviders));

            // The application system is read once here and used only to work out the platform
            // flags.
            var applicationInformation = applicationSystemInformationService.Get();
            var applicationSystem = applicationInformation.ApplicationSystem;

            // Each flag is true only if the platform list for this application system contains
            // that platform. Both flags can be true at once.
            ShowAlgo7IRelatedPlatformSettings = _applicationDevicePlatformMappingService.GetPlatforms(applicationSystem).Contains(ApplicationDevicePlatform.Algo7i);
            ShowQScreenRelatedPlatformSettings = _applicationDevicePlatformMappingService.GetPlatforms(applicationSystem).Contains(ApplicationDevicePlatform.QScreen);

            // When this event fires, the handler queues a refresh of the whole list. Dispose
            // unsubscribes it so a disposed instance no longer refreshes.
            messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;
        }

        #endregion

        /// <summary>
        /// Synchronous counterpart of InitializeAsync, with the same steps and order. IsWaiting
        /// stays true for the whole run, and the finally block clears it even if a load throws.
        /// </summary>
        public override void Initialize(object parameter)
        {
            try
            {
                IsWaiting = true;

                // The lookup lists are built before any rows, because each row is constructed with
                // ResultTerms, AbrAutoStarts and TeFitAssistants.
                var boolList = new List<BindableNameValueObject<string, bool>>();
                boolList.AddRange(new[]
                {
                    new BindableNameValueObject<string, bool>{ Name = StringResources.Boolean_Yes, Value = true },
                    new BindableNameValueObject<string, bool>{ Name = StringResources.Boolean_No, Value = false }
                });

                BooleanValues = boolList;

                OpenSessionConceptOptions = new List<BindableNameValueObject<string, OpenSessionConceptType>>
                {
                    new BindableNameValueObject<string, OpenSessionConceptType>
                    {
                        Name = StringResources.OpenSessionConceptType_ForceResumeAndAssignOpenTestToPatient,
                        Value = OpenSessionConceptType.AssignPatient
                    },
                    new BindableNameValueObject<string, OpenSessionConceptType>
                    {
                        Name = StringResources.OpenSessionConceptType_AssignOpenTestToSessionPatient,
                        Value = OpenSessionConceptType.SaveAsSessionPatient
                    }
                };

                // The display names come from resources. The stored values are fixed codes that
                // the rows receive.
                var resultTerms = new List<BindableNameValueObject<string, string>>();
                resultTerms.AddRange(new[]
                {
                    new BindableNameValueObject<string, string>{ Name =StringResources.Device_UsePassRefer_ComboBox_Item, Value = "t_pr" },
                    new BindableNameValueObject<string, string>{ Name =StringResources.Device_UseClearNoClearResponse_ComboBox_Item, Value = "t_cn" }
                });

                ResultTerms = resultTerms;

                var deletions = new List<BindableNameValueObject<string, InstrumentDataDeletionRule>>();
                deletions.AddRange(new[]
                {
                    new BindableNameValueObject<string, InstrumentDataDeletionRule>{ Name = StringResources.Device_Manual_ComboBox_Item, Value = InstrumentDataDeletionRule.Manual },
                    new BindableNameValueObject<string, InstrumentDataDeletionRule>{ Name = StringResources.Device_AfterSuccessfulDownload_ComboBox_Item, Value = InstrumentDataDeletionRule.AfterSuccessfullDownload },
                });

                Deletions = deletions;

                // Unlike the other lists, the display names here are literal text rather than
                // resource strings.
                var mainsFrequencies = new List<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>>();
                mainsFrequencies.AddRange(new[]
                {
                    new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>{Name = "Auto", Value = InstrumentMainsFrequencyConfiguration.Auto},
                    new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>{Name = "50 Hz", Value = InstrumentMainsFrequencyConfiguration.FiftyHz},
                    new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>{Name = "60 Hz", Value = InstrumentMainsFrequencyConfiguration.SixtyHz},
                });
                MainsFrequencies = mainsFrequencies;

                var abrAutoStarters = new List<BindableNameValueObject<string, string>>();
                abrAutoStarters.AddRange(new[]
                {
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_NoAutostart_ComboBox_Item, Value = "as_n" },
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_AutostartGreen_ComboBox_Item, Value = "as_g" },
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_AutostartGreenYellow_ComboBox_Item, Value = "as_gy" }
                });

                AbrAutoStarts = abrAutoStarters;

                var teFitAssistants = new List<BindableNameValueObject<string, string>>();
                teFitAssistants.AddRange(new[]
                {
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_Disabled_ComboBox_Item, Value = "fa_d" },
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_Enabled_ComboBox_Item, Value="fa_e" }
                });

                TeFitAssistants = teFitAssistants;

                // The stopwatch times two phases separately: loading the data, and then building
                // the rows. Each phase is written to the debug log.
                var stopWatch = new Stopwatch();

                stopWatch.Start();

                // Each result is materialized once with ToList, because the lists are read several
                // times below.
                var siteList = _loadSiteListService.Load(true).ToList();
                var facilityList = _loadFacilityListService.Load(true).ToList();
                var userList = _loadUserListService.Load(true).ToList();
                _algoCommonSettings = _loadAlgoCommonSettingsService.Load();
                _qScreenConfigurationSettings = _loadQScreenConfigurationSettingsService.Load();

                // Only instruments linked to the loaded facilities or users are requested. The
                // filter is built from the ids of every loaded facility and user.
                var instrumentList = _loadInstrumentListService.LoadByFilter(new DtoInstrumentLoadFilter
                {
                    FacilityIds = facilityList.Select(f => f.Id),
                    UserIds = userList.Select(u => u.Id)
                });

                // A failed load is reported in a message box. The method does not return here and
                // goes on to build rows from instrumentList.Entities.
                if (!instrumentList.IsOperationSuccessful)
                {
                    MessageBoxService.Show(GetMessageTextOrDefault(instrumentList.MessageId), StringResources.Common_DeletionFailed_MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                stopWatch.Stop();

                Logger.Debug($"Loaded device managment data in {stopWatch.ElapsedMilliseconds:N0} ms");

                // Restart sets the elapsed time back to zero and starts again, so the second log
                // entry covers only building the rows.
                stopWatch.Restart();

                Sites = siteList.Select(p => new BindableNameValueObject<string, Guid?>(p.Name + " [" + p.Code + "]", p.Id)).OrderBy(x => x.Name).ToList();
                // These template lists replace the previous ones on every initialization. AddItem
                // depends on them.
                BaseFacilityList = facilityList.Select(p => new BindableCheckListObject<Guid>(p.Name, p.Id)).ToList();
                BaseLoginNameList = userList.Select(p => new BindableCheckListObject<Guid>(p.LoginName, p.Id)).ToList();

                var deviceElementList = new List<DeviceListViewItemModel>();

                // For each instrument, the user and facility checklists are copied from the
                // templates. An entry is checked when the instrument has an association with that
                // id. For example, with users A, B and C and only an association to B, only B's
                // copy is checked.
                foreach (var instrument in instrumentList.Entities)
                {
                    // The cast reads the Guid held in the checklist entry's Value, which is then
                    // compared with each association's UserId.
                    var userListForInstrument = BaseLoginNameList.Select(p => new BindableCheckListObject<Guid>(p)
                    {
                        IsChecked = instrument.InstrumentUserAssociations.FirstOrDefault(iua => iua.UserId == ((BindableNameValueObject<string, Guid>)p).Value) != null,
                    }).ToList();

                    var facilityListForInstrument = BaseFacilityList.Select(p => new BindableCheckListObject<Guid>(p)
                    {
                        IsChecked = instrument.InstrumentFacilityAssociations.FirstOrDefault(ifa => ifa.FacilityId == ((BindableNameValueObject<string, Guid>)p).Value) != null,
                    }).ToList();

                    var supportsWorkListConcept = false;

                    // Work-list support stays false when the instrument has no device type or when
                    // the capabilities service returns null for that type.
                    if (instrument.Instrument.DeviceType.HasValue)
                    {
                        supportsWorkListConcept = _deviceCapabilitiesService.GetDeviceConfigurationCapabilities((DeviceType)instrument.Instrument.DeviceType.Value)?.SupportsWorkListConcept ?? false;
                    }

                    // Every row receives the same shared lookup lists and shared settings objects,
                    // but its own user and facility checklists.
                    var element = new DeviceListViewItemModel(
                        instrument.Instrument,
                        ResultTerms,
                        AbrAutoStarts,
                        TeFitAssistants,
                        _algoCommonSettings,
                        _qScreenConfigurationSettings,
                        userListForInstrument,
                        facilityListForInstrument,
                        supportsWorkListConcept);

                    deviceElementList.Add(element);
                }

                stopWatch.Stop();

                Logger.Debug($"Loaded device managment view model data in {stopWatch.ElapsedMilliseconds:N0} ms");

                // Data is replaced in a single assignment after every row has been built.
                Data = deviceElementList;

                // The base initialization runs only after Data is set, and still inside the try
                // block, so IsWaiting is reset afterwards.
                base.Initialize(parameter);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Needs a prior initialization, because BaseLoginNameList and BaseFacilityList are null
        /// until then. The new row is not saved until SaveItemChanges runs.
        /// </summary>
        protected override void AddItem(object param)
        {
            SearchString = null;
            SelectedFilterString = null;

            // A new Instrument from the factory supplies the starting values and the id of the new
            // row.
            var instrument = _instrumentFactoryService.Create();

            // The checklists are new copies of the templates, and no IsChecked value is set on
            // them here.
            var userListForInstrument = BaseLoginNameList.Select(p => new BindableCheckListObject<Guid>(p)).ToList();

            var facilityListForInstrument = BaseFacilityList.Select(p => new BindableCheckListObject<Guid>(p)).ToList();

            var supportsWorkListConcept = false;

            if (instrument.DeviceType.HasValue)
            {
                supportsWorkListConcept = _deviceCapabilitiesService.GetDeviceConfigurationCapabilities((DeviceType)instrument.DeviceType.Value)?.SupportsWorkListConcept ?? false;
            }

            // IsNew is set to true so that a later save calls the add service, and a delete
            // removes the row without calling the delete service.
            var element = new DeviceListViewItemModel(
                instrument,
                ResultTerms,
                AbrAutoStarts,
                TeFitAssistants,
                _algoCommonSettings,
                _qScreenConfigurationSettings,
                userListForInstrument,
                facilityListForInstrument,
                supportsWorkListConcept)
            {
                IsNew = true
            };

            // Union returns the existing rows followed by the new one, with duplicates dropped by
            // default equality. The new element is always included because it is a fresh object.
            Data = Data.Union(new[] { element });
            // The new row becomes the selected item, so the next SaveItemChanges saves it.
            SelectedItem = element;
        }

        /// <summary>
        /// Returns false when the service reports a failure or when anything throws, and true
        /// otherwise. The focused row handle is captured first, so focus can move to the row above
        /// after removal.
        /// </summary>
        protected override async Task<bool> DeleteItem(DeviceListViewItemModel item)
        {
            var currentFocusedRowHandle = FocusedRowHandle;

            // A new source replaces the field before the service call, so Dispose cancels this
            // call if it is still pending.
            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                DtoBusinessEntity result = null;

                // Only rows that already exist in storage go through the delete service. A new row
                // has nothing to delete there.
                if (item.IsNew == false)
                {
                    result = await _deleteInstrumentService.DeleteInstrumentAsync(item.Id, _cancellationTokenSource.Token);

                    if (result.IsOperationSuccessful == false)
                    {
                        MessageBoxService.Show(GetMessageTextOrDefault(result.MessageId), StringResources.Common_DeletionFailed_MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);

                        return false;
                    }
                }

                // The result is null for a new row, so only IsNew makes it true. For a persisted
                // row it is true when the service succeeded, because a failure has already
                // returned.
                var removeItem = result?.IsOperationSuccessful == true || item.IsNew;

                if (removeItem)
                {
                    // Except removes the deleted row and builds a distinct sequence of the rows
                    // that remain.
                    Data = Data.Except(new[] { item });

                    if (Data?.Any() == true)
                    {
                        // Focus moves up by one row but never below zero. For example, a focused
                        // handle of 3 becomes 2, and 0 stays 0.
                        FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
                    }
                }
            }
            catch (Exception exception)
            {
                // Every exception ends here, including a canceled delete. It is shown in a message
                // box and reported as false.
                MessageBoxService.Show(exception.Message, StringResources.Device_DeleteDevice_MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Saves only the selected row. Returns true when nothing is selected, false when the
        /// service reports a failure, and rethrows exceptions other than AggregateException after
        /// showing them.
        /// </summary>
        protected override async Task<bool> SaveItemChanges()
        {
            var selectedDeviceElement = SelectedItem;

            if (selectedDeviceElement == null)
            {
                return true;
            }

            _cancellationTokenSource = new CancellationTokenSource();

            try
            {
                // While IsWaiting is true, the refresh command cannot run and the messaging
                // handler ignores events.
                IsWaiting = true;

                (DtoBusinessEntity result, DateTime? timestamp) = await SaveChangesAsync(selectedDeviceElement, _cancellationTokenSource.Token);

                // On failure the row is neither committed nor marked as saved, so it keeps IsNew
                // and the edits the user made.
                if (result.IsOperationSuccessful == false)
                {
                    MessageBoxService.Show(GetMessageTextOrDefault(result.MessageId), StringResources.Common_SaveFailed_MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);

                    return false;
                }

                // The timestamp is the Modified value of the Instrument object that
                // SaveChangesAsync passed to the service.
                selectedDeviceElement.Modified = timestamp.Value;
                // Clearing IsNew makes later saves of this row use the update service, and a later
                // delete call the delete service.
                selectedDeviceElement.IsNew = false;

                selectedDeviceElement.Commit();

                // These six values make up the shared Algo and QScreen settings, so every other
                // row is given the saved row's values and then committed.
                foreach (var deviceElement in Data)
                {
                    if (deviceElement == null || deviceElement == SelectedItem)
                    {
                        continue;
                    }

                    deviceElement.DataDeletionRule = selectedDeviceElement.DataDeletionRule;
                    deviceElement.PowerTimeoutAlgo = selectedDeviceElement.PowerTimeoutAlgo;
                    deviceElement.DisplayTimeoutAlgo = selectedDeviceElement.DisplayTimeoutAlgo;
                    deviceElement.MainsFrequencyConfigurationAlgo = selectedDeviceElement.MainsFrequencyConfigurationAlgo;
                    deviceElement.SupportShowTestResultAsQrCode = selectedDeviceElement.SupportShowTestResultAsQrCode;
                    deviceElement.OpenSessionConcept = selectedDeviceElement.OpenSessionConcept;
                    deviceElement.Commit();
                }

                // Asks WPF to evaluate the CanExecute state of its commands again, now that the
                // saved row's state has changed.
                CommandManager.InvalidateRequerySuggested();
            }
            catch (AggregateException exception)
            {
                var firstExceptionOrNull = exception.InnerExceptions.FirstOrDefault();

                if (firstExceptionOrNull != null)
                {
                    MessageBoxService.Show(firstExceptionOrNull.Message);
                }
                else
                {
                    MessageBoxService.Show(exception.Message);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, $"Failure while saving instrument");

                MessageBoxService.Show(exception.Message);

                throw;
            }
            finally
            {
                IsWaiting = false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same steps as Initialize, but awaits the site, facility, user and instrument
        /// loads with the given token. The Algo and QScreen settings are still loaded
        /// synchronously.
        /// </summary>
        public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            try
            {
                IsWaiting = true;

                var boolList = new List<BindableNameValueObject<string, bool>>();
                boolList.AddRange(new[]
                {
                    new BindableNameValueObject<string, bool>{ Name = StringResources.Boolean_Yes, Value = true },
                    new BindableNameValueObject<string, bool>{ Name = StringResources.Boolean_No, Value = false }
                });

                BooleanValues = boolList;

                OpenSessionConceptOptions = new List<BindableNameValueObject<string, OpenSessionConceptType>>
                {
                    new BindableNameValueObject<string, OpenSessionConceptType>
                    {
                        Name = StringResources.OpenSessionConceptType_ForceResumeAndAssignOpenTestToPatient,
                        Value = OpenSessionConceptType.AssignPatient
                    },
                    new BindableNameValueObject<string, OpenSessionConceptType>
                    {
                        Name = StringResources.OpenSessionConceptType_AssignOpenTestToSessionPatient,
                        Value = OpenSessionConceptType.SaveAsSessionPatient
                    }
                };

                var resultTerms = new List<BindableNameValueObject<string, string>>();
                resultTerms.AddRange(new[]
                {
                    new BindableNameValueObject<string, string>{ Name =StringResources.Device_UsePassRefer_ComboBox_Item, Value = "t_pr" },
                    new BindableNameValueObject<string, string>{ Name =StringResources.Device_UseClearNoClearResponse_ComboBox_Item, Value = "t_cn" }
                });

                ResultTerms = resultTerms;

                var deletions = new List<BindableNameValueObject<string, InstrumentDataDeletionRule>>();
                deletions.AddRange(new[]
                {
                    new BindableNameValueObject<string, InstrumentDataDeletionRule>{ Name = StringResources.Device_Manual_ComboBox_Item, Value = InstrumentDataDeletionRule.Manual },
                    new BindableNameValueObject<string, InstrumentDataDeletionRule>{ Name = StringResources.Device_AfterSuccessfulDownload_ComboBox_Item, Value = InstrumentDataDeletionRule.AfterSuccessfullDownload },
                });

                Deletions = deletions;

                var mainsFrequencies = new List<BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>>();
                mainsFrequencies.AddRange(new[]
                {
                    new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>{Name = "Auto", Value = InstrumentMainsFrequencyConfiguration.Auto},
                    new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>{Name = "50 Hz", Value = InstrumentMainsFrequencyConfiguration.FiftyHz},
                    new BindableNameValueObject<string, InstrumentMainsFrequencyConfiguration?>{Name = "60 Hz", Value = InstrumentMainsFrequencyConfiguration.SixtyHz},
                });
                MainsFrequencies = mainsFrequencies;

                var abrAutoStarters = new List<BindableNameValueObject<string, string>>();
                abrAutoStarters.AddRange(new[]
                {
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_NoAutostart_ComboBox_Item, Value = "as_n" },
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_AutostartGreen_ComboBox_Item, Value = "as_g" },
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_AutostartGreenYellow_ComboBox_Item, Value = "as_gy" }
                });

                AbrAutoStarts = abrAutoStarters;

                var teFitAssistants = new List<BindableNameValueObject<string, string>>();
                teFitAssistants.AddRange(new[]
                {
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_Disabled_ComboBox_Item, Value = "fa_d" },
                    new BindableNameValueObject<string, string>{ Name = StringResources.Device_Enabled_ComboBox_Item, Value="fa_e" }
                });

                TeFitAssistants = teFitAssistants;

                var stopWatch = new Stopwatch();

                stopWatch.Start();

                // The three loads are awaited one after another, so each one starts only after the
                // previous one has finished.
                var siteList = (await _loadSiteListService.LoadAsync(true, cancellationToken)).ToList();

                var facilityList = (await _loadFacilityListService.LoadAsync(true, cancellationToken)).ToList();

                var userList = (await _loadUserListService.LoadAsync(true, cancellationToken)).ToList();

                _algoCommonSettings = _loadAlgoCommonSettingsService.Load();
                _qScreenConfigurationSettings = _loadQScreenConfigurationSettingsService.Load();

                // The token is also passed to the instrument load, so a cancellation during
                // Dispose or a new refresh can stop it.
                var instrumentList = await _loadInstrumentListService.LoadByFilterAsync(new DtoInstrumentLoadFilter
                {
                    FacilityIds = facilityList.Select(f => f.Id),
                    UserIds = userList.Select(u => u.Id)
                }, cancellationToken);

                // As in Initialize, a failed load is reported and the method goes on to build rows
                // from the returned entities.
                if (!instrumentList.IsOperationSuccessful)
                {
                    MessageBoxService.Show(GetMessageTextOrDefault(instrumentList.MessageId), StringResources.Common_DeletionFailed_MessageBox_Title, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                stopWatch.Stop();

                Logger.Debug($"Loaded device managment data in {stopWatch.ElapsedMilliseconds:N0} ms");

                stopWatch.Restart();

                Sites = siteList.Select(p => new BindableNameValueObject<string, Guid?>(p.Name + " [" + p.Code + "]", p.Id)).OrderBy(x => x.Name).ToList();
                BaseFacilityList = facilityList.Select(p => new BindableCheckListObject<Guid>(p.Name, p.Id)).ToList();
                BaseLoginNameList = userList.Select(p => new BindableCheckListObject<Guid>(p.LoginName, p.Id)).ToList();

                var deviceElementList = new List<DeviceListViewItemModel>();

                foreach (var instrument in instrumentList.Entities)
                {
                    var userListForInstrument = BaseLoginNameList.Select(p => new BindableCheckListObject<Guid>(p)
                    {
                        IsChecked = instrument.InstrumentUserAssociations.FirstOrDefault(iua => iua.UserId == ((BindableNameValueObject<string, Guid>)p).Value) != null,
                    }).ToList();

                    var facilityListForInstrument = BaseFacilityList.Select(p => new BindableCheckListObject<Guid>(p)
                    {
                        IsChecked = instrument.InstrumentFacilityAssociations.FirstOrDefault(ifa => ifa.FacilityId == ((BindableNameValueObject<string, Guid>)p).Value) != null,
                    }).ToList();

                    var supportsWorkListConcept = false;

                    if (instrument.Instrument.DeviceType.HasValue)
                    {
                        supportsWorkListConcept = _deviceCapabilitiesService.GetDeviceConfigurationCapabilities((DeviceType)instrument.Instrument.DeviceType.Value)?.SupportsWorkListConcept ?? false;
                    }

                    var element = new DeviceListViewItemModel(
                        instrument.Instrument,
                        ResultTerms,
                        AbrAutoStarts,
                        TeFitAssistants,
                        _algoCommonSettings,
                        _qScreenConfigurationSettings,
                        userListForInstrument,
                        facilityListForInstrument,
                        supportsWorkListConcept);

                    deviceElementList.Add(element);
                }

                stopWatch.Stop();

                Logger.Debug($"Loaded device managment view model data in {stopWatch.ElapsedMilliseconds:N0} ms");

                // Data changes only after every awaited load has completed and all rows are built.
                Data = deviceElementList;

                // Awaited inside the try block, so IsWaiting is reset only after the base
                // initialization has finished.
                await base.InitializeAsync(parameter, cancellationToken);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// A refresh is unavailable while an operation is running or while the layout is being
        /// customized.
        /// </summary>
        protected virtual bool IsRefreshAvailable()
        {
            if (IsWaiting)
            {
                return false;
            }

            return IsLayoutCustomization == false;
        }

        /// <summary>
        /// This is async void because it is a command and event target. Exceptions from
        /// InitializeAsync are shown in a message box here, not returned to a caller.
        /// </summary>
        private async void Refresh()
        {
            // An inactive view ignores the refresh, including one queued by the messaging event.
            if (IsActive == false)
            {
                return;
            }

            // Each refresh creates a new source, which Dispose cancels if the refresh is still
            // running.
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                await InitializeAsync(null, _cancellationTokenSource.Token);

                // After a successful reload, focus returns to the first row.
                FocusedRowHandle = 0;
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Failure while refreshing instrument data.");

                MessageBoxService.Show(exception.Message);
            }
        }

        /// <summary>
        /// Ignores events while the user is logging off or an operation is running. Otherwise
        /// Refresh is queued on the UI thread, because it updates bound properties.
        /// </summary>
        private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object sender, MessagingContainerManagerEventArgs e)
        {
            if (IsReadyToLogoff || IsWaiting)
            {
                return;
            }

            WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
        }

        /// <summary>
        /// Returns the service result together with the Modified value of the instrument that was
        /// sent. The shared settings arguments are null when nothing in them changed.
        /// </summary>
        private async Task<(DtoBusinessEntity operationResult, DateTime? timestamp)> SaveChangesAsync(DeviceListViewItemModel selectedDeviceElement, CancellationToken cancellationToken)
        {
            // The row's identity, naming, site, device data and Modified value are copied onto the
            // instrument sent to the service. Associations and shared settings travel as separate arguments.
            var device = new Instrument
            {
                Id = selectedDeviceElement.Id,
                Name = selectedDeviceElement.Name,
                Serial = selectedDeviceElement.Serial,
                Code = selectedDeviceElement.Code,
                SiteId = selectedDeviceElement.Site,
                FirmwareBuildNumber = selectedDeviceElement.FwVersion,
                HardwareVersion = selectedDeviceElement.HwVersion,
                LanguagePackName = selectedDeviceElement.Language,
                LastConnected = selectedDeviceElement.LastSeen,
                LastUpdated = selectedDeviceElement.LastUpdated,
                Modified = selectedDeviceElement.Modified
            };

            // Left null so the service receives no Algo settings unless the check below finds a
            // change.
            AlgoCommonSettings algoCommonSettings = null;

            // Algo settings go to the service only when one of these five values changed.
            // Otherwise null is passed, and this save does not send shared Algo settings.
            if (selectedDeviceElement.PowerTimeoutAlgo.IsChanged ||
                selectedDeviceElement.DisplayTimeoutAlgo.IsChanged ||
                selectedDeviceElement.DataDeletionRule.IsChanged ||
                selectedDeviceElement.MainsFrequencyConfigurationAlgo.IsChanged ||
                selectedDeviceElement.SupportShowTestResultAsQrCode.IsChanged)
            {
                algoCommonSettings = new AlgoCommonSettings
                {
                    PowerTimeoutMin = selectedDeviceElement.PowerTimeoutAlgo,
                    DisplayTimeoutMin = selectedDeviceElement.DisplayTimeoutAlgo,
                    DataDeletionRule = selectedDeviceElement.DataDeletionRule,
                    MainsFrequencyConfiguration = selectedDeviceElement.MainsFrequencyConfigurationAlgo,
                    DisplayQrResultOnDevice = selectedDeviceElement.SupportShowTestResultAsQrCode
                };
            }

            QScreenConfigurationSettings qScreenConfigurationSettings = null;

            // The null-conditional check lets a row with no open-session value skip the QScreen
            // settings.
            if (selectedDeviceElement.OpenSessionConcept?.IsChanged == true)
            {
                qScreenConfigurationSettings = new QScreenConfigurationSettings
                {
                    OpenSessionConcept = selectedDeviceElement.OpenSessionConcept
                };
            }

            // Each checked user entry becomes one association with this instrument's id. If the
            // checklist value is null, an empty list is sent. For example, with A checked and B
            // unchecked, one association is built, for A.
            var userIds = selectedDeviceElement.CopyLoginNames.Value?.Where(x => x.IsChecked == true).Select(x => new InstrumentUserAssociation
            {
                InstrumentId = device.Id,
                UserId = ((BindableNameValueObject<string, Guid>)x).Value
            }).ToList() ?? new List<InstrumentUserAssociation>();

            // Facilities are turned into associations the same way as users, and a null checklist
            // also gives an empty list.
            var facilityIds = selectedDeviceElement.CopyFacilities.Value?.Where(x => x.IsChecked == true).Select(x => new InstrumentFacilityAssociation
            {
                InstrumentId = device.Id,
                FacilityId = ((BindableNameValueObject<string, Guid>)x).Value
            }).ToList() ?? new List<InstrumentFacilityAssociation>();

            try
            {
                DtoBusinessEntity result;

                // IsNew decides between the add and update service calls. Both receive the same
                // arguments.
                if (selectedDeviceElement.IsNew)
                {
                    result = await _saveInstrumentService.AddInstrumentAsync(device,
                        userIds,
                        facilityIds,
                        algoCommonSettings,
                        qScreenConfigurationSettings,
                        cancellationToken);
                }
                else
                {
                    result = await _saveInstrumentService.UpdateInstrumentAsync(device,
                        userIds,
                        facilityIds,
                        algoCommonSettings,
                        qScreenConfigurationSettings,
                        cancellationToken);
                }

                // When Algo settings were sent, they replace the cached copy, and rows added later
                // receive the new copy.
                if (algoCommonSettings != null)
                {
                    _algoCommonSettings = algoCommonSettings;
                }

                return (result, device.Modified);
            }
            catch (Exception exception)
            {
                // The failure is logged and rethrown, so SaveItemChanges handles the exception
                // afterwards.
                Logger.Error(exception, "Failure while saving instrument data (async).");

                throw;
            }
        }

        /// <summary>
        /// Looks for the first provider in the instrument-management message category and asks it
        /// for the text of the message id. If no provider matches, or the provider returns null,
        /// the default text is returned.
        /// </summary>
        private string GetMessageTextOrDefault(Guid? errorMessageId, string defaultText = null)
        {
            // When the caller gives no default, the common failure text from resources is used.
            defaultText ??= StringResources.Common_CommonFailure_MessageBox_Text;

            var messageInformationProvider = _messageInformationProviders?.FirstOrDefault(x => x.MessageCategoryId == InstrumentManagementMessageIds.CategoryId);

            return messageInformationProvider?.GetMessageTextOrDefault(errorMessageId, defaultText) ?? defaultText;
        }

        /// <summary>
        /// Calls PrepareLogoff first, then unsubscribes from the messaging event so no further
        /// refreshes get queued. After that it cancels and disposes the last cancellation source
        /// and marks the instance as disposed.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            PrepareLogoff();

            _messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;

            // Only the source stored most recently is canceled. Any operation still running with
            // it sees the cancellation through its token.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();

            _isDisposed = true;
        }
    }
}
