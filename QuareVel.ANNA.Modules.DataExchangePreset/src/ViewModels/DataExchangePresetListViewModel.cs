/*
 * Backs a WPF list screen of stored data-exchange presets: the user can create, edit, save,
 * delete, favourite and run them, and favourites are mirrored as main menu entries. Initialize or
 * InitializeAsync fill Data through CreateItemModel, which pairs each stored preset with a
 * per-type item configuration, and they also build the site, profile and choice lists. AddItem
 * appends a new row for the chosen type. Saving goes through SaveChangesAsync, which turns the
 * item configuration back into a settings object with a Copy* method, serializes it, and then adds
 * or updates the preset. Updates rebuild the favourite menu entries, and each entry runs its
 * preset through ExecutePresetCommand. MainMenuManagerProviderService must be set before
 * initialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.DataExchange;
using QuareVel.ANNA.Modules.Contracts.DataExchange.ViewModels;
using QuareVel.ANNA.Modules.DataExchangePreset.Models;
using QuareVel.ANNA.Modules.DataExchangePreset.Models.Configuration;
using QuareVel.ANNA.Modules.DataExchangePreset.Resources;
using QuareVel.ANNA.UserInterface.Contracts.Application.Services;
using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataExchange.Audble.Contracts.Model;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Model;
using QuareVel.DataExchange.HiTrack.Csv.Contracts.Model;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.PRISARIA.Contracts.Model;
using QuareVel.DataExchange.Oz7.Contracts.Model;
using QuareVel.DataExchange.XML.Contracts.Model;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.UserInterface;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.UserInterface.Wpf.Common.Converters;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;
using Bitmap = System.Drawing.Bitmap;
using StringResources = QuareVel.ANNA.Modules.DataExchangePreset.Resources.StringResources;

namespace QuareVel.ANNA.Modules.DataExchangePreset.ViewModels
{
    /// <summary>
    /// List screen for data-exchange presets. It adds, edits, deletes and runs presets of several
    /// system types, and keeps favourite presets mirrored as main menu entries. It subscribes to
    /// messaging events in the constructor, and Dispose removes that subscription.
    /// </summary>
    public class DataExchangePresetListViewModel : ListViewModelBase<DataExchangePresetListViewItemModel>, IDataExchangePresetListViewModel, IDisposable
    {
        #region Fields

        private readonly ILoadDataExchangeConfigurationPresetListService _loadDataExchangePresetListService;
        /// <summary>
        /// Loads one preset header together with its settings, deserialized into the requested
        /// type. CreateItemModel calls it once for each preset, with the settings type chosen by
        /// the preset's system type id.
        /// </summary>
        private readonly ILoadDataExchangeConfigurationService _loadDataExchangeConfigurationService;
        /// <summary>
        /// Both add and update go through this service. SaveChangesAsync picks the call from the
        /// item's IsNew flag.
        /// </summary>
        private readonly ISaveDataExchangeConfigurationPresetService _saveDataExchangePresetService;
        private readonly IDeleteDataExchangeConfigurationPresetService _deleteDataExchangePresetService;
        private readonly ILoadProfileListService _loadProfileListService;
        private readonly ILoadSiteListService _loadSiteListService;
        private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;
        private readonly ILoadUserProfileHierarchyLevelListService _loadUserProfileHierarchyLevelListService;
        /// <summary>
        /// Turns the settings object built by a Copy* method into the string blob that is stored
        /// with the preset.
        /// </summary>
        private readonly IEntitySerializationProviderService<string> _serializationProviderService;
        private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
        /// <summary>
        /// Handed to the XML and HiTrack item configurations, the two types whose settings carry a
        /// default password.
        /// </summary>
        private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
        /// <summary>
        /// Holds every injected provider. The save, delete and favourite paths search it for the
        /// data-exchange management category to turn a failure id into a message text.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
        private readonly IMessagingContainerManagerService _messagingContainerManagerService;
        /// <summary>
        /// The first provider in the user management category. The constructor throws when none
        /// exists, so this is set for the whole lifetime of the instance.
        /// </summary>
        private readonly IProvideMessageIdInformationService _userMessageInformationProvider;
        /// <summary>
        /// Supplies Now for new favourite time stamps, and for Modified when a save returns no
        /// value.
        /// </summary>
        private readonly IProvideDateTimeInformation _dateTimeInformationProviderService;
        /// <summary>
        /// Used at construction to pick the provider of supported preset types, and by
        /// ExecutePreset to create a lifetime scope for each run. Dispose also disposes it.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// Replaced on every save, delete, refresh and run. Dispose only cancels and disposes the
        /// most recent instance.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Upper bound on how many presets may be favourites at once. It is read once at
        /// construction, so configuration changes need a new instance.
        /// </summary>
        private readonly int _maxMainMenuFavoritesCount;

        /// <summary>
        /// Lets Dispose run its steps once. A second call returns before unsubscribing or
        /// cancelling again.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Set while a preset run is in progress. It disables ExecutePresetCommand for all presets,
        /// so only one run is active at a time from this screen.
        /// </summary>
        private bool _isDataExchangeRunning;

        #endregion

        #region Public Properties

        /// <summary>
        /// Fetched through GetService on each access. When no dialog service is available, every
        /// Browse* method returns at once without showing a dialog.
        /// </summary>
        public IFolderBrowserDialogService FolderBrowserDialogService => GetService<IFolderBrowserDialogService>();

        #endregion

        /// <summary>
        /// Injected main menu manager provider service.
        /// </summary>
        public IMainMenuManagerProviderService? MainMenuManagerProviderService { get; set; }

        #region Commands

        /// <summary>
        /// Each command below is created on first access by the ??= in its property and then
        /// reused, so every binding shares one instance.
        /// </summary>
        private ICommand? _enableDataExchangeItemCommand;

        /// <summary>
        /// Its action does nothing. The command exists only so the UI can bind its enabled state to
        /// IsAddItemAvailable.
        /// </summary>
        public ICommand EnableDataExchangeItemCommand =>
            _enableDataExchangeItemCommand ??= new DelegateCommand<object>(_ => { }, IsAddItemAvailable);

        private ICommand? _executePresetCommand;

        /// <summary>
        /// The same instance is also set on every favourite main menu entry, with the preset as
        /// CommandParameter, so menu entries and grid buttons obey the same
        /// IsExecutePresetAvailable rules.
        /// </summary>
        public ICommand ExecutePresetCommand =>
            _executePresetCommand ??= new DelegateCommand<DataExchangePresetListViewItemModel>(ExecutePreset, IsExecutePresetAvailable);

        private ICommand? _favoritePresetCommand;

        /// <summary>
        /// CanExecute applies the favourites limit from configuration. Execution toggles the
        /// favourite state and saves the preset at once.
        /// </summary>
        public ICommand FavoritePresetCommand =>
            _favoritePresetCommand ??= new DelegateCommand<DataExchangePresetListViewItemModel>(FavoritePreset, IsFavoritePresetAvailable);

        private ICommand? _refreshCommand;

        /// <summary>
        /// A parameterless command. Its CanExecute blocks it during a load and during layout
        /// customization.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ??= new DelegateCommand(Refresh, IsRefreshAvailable);

        #endregion
        #region Private Favorites Helper Properties

        /// <summary>
        /// Ids of presets currently marked favourite. It is re-evaluated on each access, so every
        /// Count() call walks Data again. It yields an empty sequence when Data is null.
        /// </summary>
        private IEnumerable<Guid> FavoriteIds => Data?.Where(item => item?.IsFavorite ?? false).Select(item => item.Id) ?? new List<Guid>();

        #endregion

        #region Methods Overrides

        /// <summary>
        /// Save and add both require the add-and-edit permission. Delete has its own permission id.
        /// </summary>
        protected override Guid? UserSavePermission => DataExchangePermissions.AddAndEditDataExchange;
        protected override Guid? UserAddPermission => DataExchangePermissions.AddAndEditDataExchange;
        protected override Guid? UserDeletePermission => DataExchangePermissions.DeleteDataExchange;

        /// <summary>
        /// Not an override of a base member. UserHasExecutePermission reads it, and that property
        /// feeds IsExecutePresetAvailable.
        /// </summary>
        protected Guid? UserExecutePermission => DataExchangePermissions.ExecuteDataExchange;

        /// <summary>
        /// When no execute permission id is defined, execution is allowed without a permission
        /// check.
        /// </summary>
        public bool UserHasExecutePermission => UserExecutePermission is { } ? VerifyAccessPermissionService.HasPermission((Guid)UserExecutePermission) : true;

        /// <summary>
        /// Filled during initialization with EnableableBindableNameValueObject items whose enabled
        /// flag comes from the hierarchy level comparison. They are exposed through the base
        /// element type.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string?, Guid>> Profiles
        {
            get => GetProperty(() => Profiles);
            private set => SetProperty(() => Profiles, value);
        }

        /// <summary>
        /// Site name and id pairs built from the site list during initialization. Each
        /// initialization replaces them.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string?, Guid>> Sites
        {
            get => GetProperty(() => Sites);
            private set => SetProperty(() => Sites, value);
        }

        /// <summary>
        /// Built as a deferred LINQ query without ToList. Every enumeration by a binding runs the
        /// Select again and creates new buttons and icons.
        /// </summary>
        public IEnumerable<RibbonBarButtonItem> PresetTypes
        {
            get => GetProperty(() => PresetTypes);
            private set => SetProperty(() => PresetTypes, value);
        }

        /// <summary>
        /// Shared by CreateIcon for the ribbon glyphs. As a field initializer it exists before the
        /// constructor body builds PresetTypes.
        /// </summary>
        private readonly BitmapToBitmapImageConverter _bitmapToBitmapImageConverter = new();

        /// <summary>
        /// Checks every injected service and throws when one is null. It then reads two
        /// configurations synchronously: the favourites limit, and the tracking system
        /// configuration that decides which preset types can be created.
        /// </summary>
        public DataExchangePresetListViewModel(
            ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideDateTimeInformation dateTimeInformationProviderService,
            ILoadDataExchangeConfigurationPresetListService loadDataExchangePresetListService,
            ILoadDataExchangeConfigurationService loadDataExchangeConfigurationService,
            ISaveDataExchangeConfigurationPresetService saveDataExchangePresetService,
            IDeleteDataExchangeConfigurationPresetService deleteDataExchangePresetService,
            ILoadProfileListService loadProfileListService,
            ILoadSiteListService loadSiteListService,
            IUserManagementSystemInformationService userManagementSystemInformationService,
            ILoadUserProfileHierarchyLevelListService loadUserProfileHierarchyLevelListService,
            IEntitySerializationProviderService<string> serializationProviderService,
            IEntityDeserializationProviderService<string> deserializationProviderService,
            IValidatePasswordComplexityService passwordComplexityValidationService,
            IVerifyAccessPermissionService verifyAccessPermissionService,
            IMessagingContainerManagerService messagingContainerManagerService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideMessageIdInformationService[] messageInformationProviders,
            ILoadConfigurationService<DataExchangeFavoriteSystemConfiguration> loadDataExchangeFavoriteSystemConfigurationService,
            ILoadConfigurationService<TrackingManagement.Model.TrackingSystemConfiguration> loadTrackingSystemConfiguration,
            SystemConfigurationManagement.Contracts.Services.ILoadSystemConfigurationService<SystemConfigurationManagement.Model.DataConfirmationSystemConfiguration> loadSystemConfigurationService,
            SystemConfigurationManagement.Contracts.Services.ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService, SystemConfigurationManagement.Contracts.Services.ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentException(nameof(typeResolverService));
            _dateTimeInformationProviderService = dateTimeInformationProviderService ?? throw new ArgumentException(nameof(dateTimeInformationProviderService));
            _loadDataExchangePresetListService = loadDataExchangePresetListService ?? throw new ArgumentException(nameof(loadDataExchangePresetListService));
            _loadDataExchangeConfigurationService = loadDataExchangeConfigurationService ?? throw new ArgumentException(nameof(loadDataExchangeConfigurationService));
            _saveDataExchangePresetService = saveDataExchangePresetService ?? throw new ArgumentException(nameof(saveDataExchangePresetService));
            _deleteDataExchangePresetService = deleteDataExchangePresetService ?? throw new ArgumentException(nameof(deleteDataExchangePresetService));
            _loadProfileListService = loadProfileListService ?? throw new ArgumentException(nameof(loadProfileListService));
            _loadSiteListService = loadSiteListService ?? throw new ArgumentException(nameof(loadSiteListService));
            _userManagementSystemInformationService = userManagementSystemInformationService ?? throw new ArgumentException(nameof(userManagementSystemInformationService));
            _loadUserProfileHierarchyLevelListService = loadUserProfileHierarchyLevelListService ?? throw new ArgumentException(nameof(loadUserProfileHierarchyLevelListService));
            _serializationProviderService = serializationProviderService ?? throw new ArgumentNullException(nameof(serializationProviderService));
            _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
            _passwordComplexityValidationService = passwordComplexityValidationService ?? throw new ArgumentNullException(nameof(passwordComplexityValidationService));
            _messageInformationProviders = messageInformationProviders ?? throw new ArgumentException(nameof(messageInformationProviders));
            _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentException(nameof(messagingContainerManagerService));
            // These two loader services are not stored. They are used only inside this
            // constructor, so they are checked here instead of with a ?? assignment.
            if (loadTrackingSystemConfiguration == null)
            {
                throw new ArgumentException(nameof(loadTrackingSystemConfiguration));
            }
            if (loadDataExchangeFavoriteSystemConfigurationService == null)
            {
                throw new ArgumentException(nameof(loadDataExchangeFavoriteSystemConfigurationService));
            }
            // At least one provider must handle user management messages. Its message texts are
            // passed to the HiTrack and XML configurations.
            if (!messageInformationProviders.Any(x => x?.MessageCategoryId == UserManagementMessageIds.CategoryId))
            {
                throw new ArgumentNullException("messageInformationProviders doesn't contain a provider for user management messages");
            }
            // When several providers share the user management category, the first one in array
            // order is used.
            _userMessageInformationProvider = messageInformationProviders.First(x => x?.MessageCategoryId == UserManagementMessageIds.CategoryId);

            // Load() runs synchronously during construction.
            _maxMainMenuFavoritesCount = loadDataExchangeFavoriteSystemConfigurationService.Load().MaxMainMenuFavoritesCount;
            // Any message source summary triggers a refresh of the list through Refresh on the UI
            // thread.
            messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;

            // Read synchronously and used only to choose the resolver key below.
            var trackingSystemConfiguration = loadTrackingSystemConfiguration.Load();

            IProvideSupportedDataExchangePresetTypesService? provideSupportedDataExchangePresetTypesService = null;

            // The resolver key for supported preset types is the tracking system configuration id
            // when one is set and registered. Otherwise it is the application branding. If neither
            // resolves, PresetTypes stays unset and no "new preset" buttons appear.
            if (trackingSystemConfiguration.TrackingSystemConfigurationId is { } && typeResolverService.IsResolvable<IProvideSupportedDataExchangePresetTypesService>(trackingSystemConfiguration.TrackingSystemConfigurationId.Value))
            {
                // Uses the same Guid key that IsResolvable has just accepted.
                provideSupportedDataExchangePresetTypesService = typeResolverService.Resolve<IProvideSupportedDataExchangePresetTypesService>(trackingSystemConfiguration.TrackingSystemConfigurationId.Value);
            }
            else
            {
                // Get() returns the application information. Its ApplicationBranding value is the
                // fallback resolver key.
                var applicationBranding = applicationSystemInformationService.Get().ApplicationBranding;
                if (typeResolverService.IsResolvable<IProvideSupportedDataExchangePresetTypesService>(applicationBranding))
                {
                    provideSupportedDataExchangePresetTypesService = typeResolverService.Resolve<IProvideSupportedDataExchangePresetTypesService>(applicationBranding);
                }

            }

            if (provideSupportedDataExchangePresetTypesService is { })
            {
                // Get returns the system type Guids for which new presets may be created. Each
                // Guid is matched against the Signatures values below.
                var presetTypes = provideSupportedDataExchangePresetTypesService.Get();

                // One ribbon button per supported type. The type Guid is passed as the
                // CommandParameter, which AddItem casts back to a Guid. Types without a resource
                // string map to null content and are removed by the Where below.
                PresetTypes = presetTypes.Select(presetType => new RibbonBarButtonItem(presetType switch
                {
                    var type when type == Signatures.DataExchangeHiTrackCsv => StringResources.Config_NewHiTrackPreset_BarButtonItem_Content,
                    var type when type == Signatures.DataExchangeEsp => StringResources.Config_NewEspPreset_BarButtonItem_Content,
                    var type when type == Signatures.DataExchangeOz7 => StringResources.Config_NewOz7Preset_BarButtonItem_Content,
                    var type when type == Signatures.DataExchangeAnnaXimple => StringResources.Config_NewXmlPreset_BarButtonItem_Content,
                    var type when type == Signatures.DataExchangeZalrorioAudble => StringResources.Config_NewAudblePreset_BarButtonItem_Content,
                    var type when type == Signatures.DataExchangeBavariaSolronor => StringResources.Config_NewBavariaSolronorPreset_BarButtonItem_Content,
                    _ => null
                })
                {
                    // Every button gets the same Data_Exchange icon, created through CreateIcon,
                    // and the same AddItemCommand. Only the CommandParameter differs between
                    // buttons.
                    Glyph = CreateIcon(IconResources.Data_Exchange),
                    Command = AddItemCommand,
                    CommandParameter = presetType
                }).Where(m => !string.IsNullOrEmpty(m.Content?.ToString()));
            }
        }

        /// <summary>
        /// Handles the first load, and also every reload through Refresh. Each call rebuilds Data,
        /// Profiles, Sites and the per-type choice lists, so new rows that were never saved
        /// disappear on a reload.
        /// </summary>
        public override async Task InitializeAsync(object? parameter, CancellationToken cancellationToken)
        {
            try
            {
                IsWaiting = true;

                // Checked before any loading. DeleteItem and RefreshFavorites use this property
                // with the null-forgiving operator and rely on this check having passed. The
                // exception still passes through finally, which clears IsWaiting.
                if (MainMenuManagerProviderService is null)
                {
                    throw new ApplicationException($"The injected {nameof(MainMenuManagerProviderService)} property is not initialized.");
                }

                // Each preset's configuration is loaded one by one through CreateItemModel, using
                // the synchronous Load inside the projection. Unknown system types produce null
                // entries in the list.
                // InitializeHiTrack runs before loading so _hiTrackPickList exists when HiTrack
                // item models are created.
                InitializeHiTrack();

                // The cancellation token covers this list load and the awaits below. It does not
                // reach the synchronous per-preset Load calls inside CreateItemModel.
                var allDataExchangeConfigurationPresets = await _loadDataExchangePresetListService.LoadAsync(cancellationToken);

                // ToList runs every CreateItemModel call here, so all preset configurations are
                // loaded before sites and profiles.
                var dataExchangePresets = allDataExchangeConfigurationPresets
                                          .Where(p => p != null)
                                          .Select(p => CreateItemModel(p.Id, p.DataExchangeSystemTypeId))
                                          .ToList();

                var dbSites = await _loadSiteListService.LoadAsync(true, cancellationToken);
                // Null site entries are skipped. Each remaining site becomes a name and id pair.
                var sites = dbSites.Where(s => s != null).Select(p => new BindableNameValueObject<string?, Guid>(p.Name, p.Id)).ToList();

                // An unauthenticated user counts as level 0. That user can then only enable
                // profiles whose level resolves to 0.
                var loggedUserProfileHierarchyLevel = _userManagementSystemInformationService.AuthenticationUserInformation?.UserProfileHierarchyLevel ?? 0;

                // Both lists are materialized, so the per-profile level lookup below scans an
                // in-memory list instead of re-running a query.
                var dbUserProfiles = (await _loadProfileListService.LoadAsync(cancellationToken)).ToList();
                var dbUserProfileHierarchyLevels = (await _loadUserProfileHierarchyLevelListService.LoadAsync(true, cancellationToken)).ToList();
                
                // Example for a user at level 2: a profile whose level record says 3 is listed but
                // disabled, and profiles at level 2 or 1 are enabled, because the comparison is
                // inclusive.
                var profiles = dbUserProfiles.Where(up => up != null)
                                             .Select(up =>
                                             {
                                                 // A profile whose hierarchy level is not found is
                                                 // treated as level 0, so it is enabled for every
                                                 // user.
                                                 var profileLevel = dbUserProfileHierarchyLevels.FirstOrDefault(hl => hl?.Id == up.UserProfileHierarchyLevelId)?.Level ?? 0;
                                                 return new EnableableBindableNameValueObject<string?, Guid>(
                                                     up.Name,
                                                     up.Id,
                                                     loggedUserProfileHierarchyLevel >= profileLevel);
                                             })
                                             .ToList();

                // Data is assigned before the remaining Initialize* calls. The HiTrack pick list
                // was already created before the item models above.
                Data = dataExchangePresets;
                Profiles = profiles;
                Sites = sites;
                // The order of these calls does not matter; the HiTrack pick list is created
                // before loading data.
                InitializeEsp();
                InitializeOz7();
                InitializeXml();
                InitializeAudble();
                InitializeBavariaSolronor();

                // The base initialization runs last, after Data, Profiles and Sites are in place.
                await base.InitializeAsync(parameter, cancellationToken);
            }
            finally
            {
                // IsWaiting also gates refresh and messaging-triggered refresh. Clearing it in
                // finally keeps those usable after a failed load.
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Synchronous counterpart of InitializeAsync that calls the blocking Load overloads.
        /// Refresh does not use it.
        /// </summary>
        public override void Initialize(object? parameter)
        {
            try
            {
                IsWaiting = true;

                if (MainMenuManagerProviderService is null)
                {
                    throw new ApplicationException($"The injected {nameof(MainMenuManagerProviderService)} property is not initialized.");
                }

                // These run before loading, unlike InitializeAsync, so _hiTrackPickList exists
                // when HiTrack item models are created.
                InitializeHiTrack();
                InitializeEsp();
                InitializeOz7();
                InitializeXml();
                InitializeAudble();
                InitializeBavariaSolronor();

                var allDataExchangeConfigurationPresets = _loadDataExchangePresetListService.Load();

                // Unlike InitializeAsync, null presets and null sites are not filtered here.
                var dataExchangePresets = allDataExchangeConfigurationPresets
                                          .Select(p => CreateItemModel(p.Id, p.DataExchangeSystemTypeId))
                                          .ToList();

                var dbSites = _loadSiteListService.Load(true);
                var sites = dbSites.Select(p => new BindableNameValueObject<string?, Guid>(p.Name, p.Id)).ToList();

                var loggedUserProfileHierarchyLevel = _userManagementSystemInformationService.AuthenticationUserInformation?.UserProfileHierarchyLevel ?? 0;

                var dbUserProfiles = _loadProfileListService.Load().ToList();
                var dbUserProfileHierarchyLevels = _loadUserProfileHierarchyLevelListService.Load(true).ToList();

                var profiles = dbUserProfiles.Where(up => up != null)
                                             .Select(up =>
                                             {
                                                 var profileLevel = dbUserProfileHierarchyLevels.FirstOrDefault(hl => hl?.Id == up.UserProfileHierarchyLevelId)?.Level ?? 0;
                                                 return new EnableableBindableNameValueObject<string?, Guid>(
                                                     up.Name,
                                                     up.Id,
                                                     loggedUserProfileHierarchyLevel >= profileLevel);
                                             })
                                             .ToList();

                Data = dataExchangePresets;

                Profiles = profiles;
                Sites = sites;

                // As in InitializeAsync, the base initialization runs after Data, Profiles and
                // Sites are set, and receives the same parameter.
                base.Initialize(parameter);
            }
            finally
            { 
                // Reset even when loading throws, so RefreshCommand and messaging-triggered
                // refreshes become possible again.
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Expects a boxed Guid of a data-exchange system type, as set by the ribbon buttons. A
        /// non-Guid parameter throws InvalidCastException. Unknown Guids are ignored.
        /// </summary>
        protected override void AddItem(object? param)
        {
            // A null parameter, such as a command fired without a ribbon button parameter, does
            // nothing and leaves search and filter as they are.
            if (param == null)
            {
                return;
            }

            var dataExchangeSystemTypeId = (Guid)param;
            // Search and filter are cleared first so the newly added row is visible and can be
            // selected.
            SearchString = null;
            SelectedFilterString = null;
            // Each branch calls a per-type method. That method checks CheckSuspendAnyAction,
            // builds default settings, appends a row marked IsNew and selects it.
            if (dataExchangeSystemTypeId == Signatures.DataExchangeHiTrackCsv)
            {
                AddItemHiTrack();
            }
            else if (dataExchangeSystemTypeId == Signatures.DataExchangeEsp)
            {
                // The Esp type id is handled by the S4H-named add method and item configuration.
                AddItemS4H();
            }
            else if (dataExchangeSystemTypeId == Signatures.DataExchangeOz7)
            {
                AddItemOz7();
            }
            else if (dataExchangeSystemTypeId == Signatures.DataExchangeAnnaXimple)
            {
                AddItemXml();
            }
            else if (dataExchangeSystemTypeId == Signatures.DataExchangeZalrorioAudble)
            {
                AddItemAudble();
            }
            else if (dataExchangeSystemTypeId == Signatures.DataExchangeBavariaSolronor)
            {
                AddItemBavariaSolronor();
            }
        }

        /// <summary>
        /// Saves SelectedItem and, on success, commits it. The item then counts as stored and
        /// unchanged, which makes Execute and favourite toggling available.
        /// </summary>
        protected override async Task<bool> SaveItemChanges()
        {
            // Returns false without any message when nothing is selected.
            if (SelectedItem is null)
            {
                return false;
            }

            // Kept in a local because awaiting may let SelectedItem change before the result is
            // applied.
            var selectedPresetElement = SelectedItem;

            _cancellationTokenSource = new CancellationTokenSource();

            var (result, id, modified) = await SaveChangesAsync(selectedPresetElement, _cancellationTokenSource.Token);

            if (!result)
            {
                var messageInformationProvider = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == DataExchangeManagementMessageIds.CategoryId);
                // The id returned by the save service is looked up as a data-exchange management
                // message. If no provider or text exists, a generic store failure text is shown.
                var errorMessage = messageInformationProvider?.GetMessageTextOrDefault(id.GetValueOrDefault()) ?? UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                MessageBoxService.Show(errorMessage, UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return false;
            }

            // Falls back to the current time when the preset carried no Modified value.
            selectedPresetElement.Modified = modified ?? _dateTimeInformationProviderService.Now;
            // Clearing IsNew sends later saves of this item through the update path instead of
            // add.
            selectedPresetElement.IsNew = false;
            // Commit runs only after a successful save. A failed save leaves the edits pending, so
            // the user can retry.
            selectedPresetElement.Commit();
            // Forces WPF to re-evaluate CanExecute, for example to enable Execute now that the
            // item is no longer new or changed.
            CommandManager.InvalidateRequerySuggested();
            return true;
        }

        /// <summary>
        /// Removes a stored preset through the delete service, removes its main menu entry, and
        /// then removes the row from Data. When the service fails, it shows a message, keeps the
        /// row and returns false.
        /// </summary>
        protected override async Task<bool> DeleteItem(DataExchangePresetListViewItemModel item)
        {
            // Captured before the await so the focus can move to the previous row after removal.
            var currentFocusedRowHandle = FocusedRowHandle;

            _cancellationTokenSource = new CancellationTokenSource();

            // A new item was never stored, so it is only removed from the list and has no menu
            // entry to remove.
            if (!item.IsNew)
            {
                // The preset is deleted by id. The returned id is used only to look up the failure
                // message.
                var (result, id) = await _deleteDataExchangePresetService.DeleteDataExchangeConfigurationPresetAsync(item.Id, _cancellationTokenSource.Token);
                
                if (!result)
                {
                    var messageInformationProvider = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == DataExchangeManagementMessageIds.CategoryId);
                    var errorMessage = messageInformationProvider?.GetMessageTextOrDefault(id.GetValueOrDefault()) ?? UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                    MessageBoxService.Show(errorMessage, UserInterface.Resources.StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                    return false;
                }

                // A fresh menu item is built just to identify the entry by the preset id string
                // for removal.
                var menuItem = GetNewPresetMainMenuItem(item);
                if (menuItem is { })
                {
                    // Removal is attempted whether or not the preset was a favourite.
                    MainMenuManagerProviderService!.RemoveMenuItemFromMainMenu(menuItem);
                }
            }

            // Data is replaced rather than mutated so bindings observe the change.
            Data = Data?.Except(new[] { item });
            // When the list becomes empty, FocusedRowHandle keeps its old value.
            if (Data?.Any() == true)
            {
                // Focus moves one row up, clamped at the first row. For example, deleting row 0
                // keeps the focus at row 0.
                FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
            }

            return true;
        }

        protected virtual bool IsRefreshAvailable()
        {
            if (IsWaiting)
            {
                return false;
            }

            // Layout customization also disables refresh, so a reload cannot replace Data while
            // the grid layout is being arranged.
            return !IsLayoutCustomization;
        }

        /// <summary>
        /// async void because it is used as a command action and as a UI-thread callback.
        /// A cancelled reload is ignored and a failed one is logged.
        /// </summary>
        private async void Refresh()
        {
            // An inactive screen ignores both the command and messaging-triggered refreshes.
            // Nothing is queued for later.
            if (!IsActive)
            {
                return;
            }

            // Dispose cancels this reload only if no later save, delete, favourite toggle or run
            // has replaced the field in the meantime.
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                // A null parameter re-runs the full initialization, including the base class
                // initialization.
                await InitializeAsync(null, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return;
            }

            // Focus returns to the first row after every reload.
            FocusedRowHandle = 0;
        }

        /// <summary>
        /// Shared by SaveItemChanges and FavoritePreset. It builds a storage preset from the item,
        /// chooses add or update by IsNew, and returns the service result, the service id and the
        /// Modified value that was sent.
        /// </summary>
        private async Task<(bool, Guid?, DateTime?)> SaveChangesAsync(DataExchangePresetListViewItemModel selectedPresetElement, CancellationToken cancellationToken)
        {
            // Each system type maps to its own copy method. An unknown type, or a configuration of
            // the wrong type, gives null data, and the preset is then stored with a null
            // ConfigurationBlob.
            object? data = selectedPresetElement.DataExchangeSystemTypeId switch
            {
                var dataExchangeSystemTypeId when dataExchangeSystemTypeId == Signatures.DataExchangeHiTrackCsv => CopyHiTrackItemModelConfiguration(selectedPresetElement.Configuration),
                var dataExchangeSystemTypeId when dataExchangeSystemTypeId == Signatures.DataExchangeEsp => CopyEspItemModelConfiguration(selectedPresetElement.Configuration),
                var dataExchangeSystemTypeId when dataExchangeSystemTypeId == Signatures.DataExchangeOz7 => CopyOz7ItemModelConfiguration(selectedPresetElement.Configuration),
                var dataExchangeSystemTypeId when dataExchangeSystemTypeId == Signatures.DataExchangeAnnaXimple => CopyXmlItemModelConfiguration(selectedPresetElement.Configuration),
                var dataExchangeSystemTypeId when dataExchangeSystemTypeId == Signatures.DataExchangeZalrorioAudble => CopyAudbleItemModelConfiguration(selectedPresetElement.Configuration),
                var dataExchangeSystemTypeId when dataExchangeSystemTypeId == Signatures.DataExchangeBavariaSolronor => CopyBavariaSolronorItemModelConfiguration(selectedPresetElement.Configuration),
                _ => null
            };

            string? blob = null;
            if (data != null)
            {
                // The typed settings object is serialized to a string blob. CreateItemModel later
                // gets it back through the configuration load service as the same settings type.
                blob = _serializationProviderService.Serialize(data);
            }

            // Created and FavoriteTimeStamp are passed through unchanged. Modified is the item's
            // current value, not a new time stamp.
            var preset = new DataExchangeConfigurationPreset()
            {
                Id = selectedPresetElement.Id,
                Name = selectedPresetElement.Name,
                DataExchangeSystemTypeId = selectedPresetElement.DataExchangeSystemTypeId,
                Description = selectedPresetElement.Description,
                ConfigurationBlob = blob,
                Created = selectedPresetElement.Created,
                Modified = selectedPresetElement.Modified,
                FavoriteTimeStamp = selectedPresetElement.FavoriteTimeStamp,
            };

            bool result;
            Guid? id;

            // When an add fails, the item stays IsNew, so the next save tries to add it again with
            // the same Guid.
            if (selectedPresetElement.IsNew)
            {
                (result, id) = await _saveDataExchangePresetService.AddDataExchangeConfigurationPresetAsync(preset, cancellationToken);
            }
            else
            {
                (result, id) = await _saveDataExchangePresetService.UpdateDataExchangeConfigurationPresetAsync(preset, cancellationToken);
                // Menu entries are refreshed only on updates, not on adds. A new preset cannot be
                // a favourite yet, because IsFavoritePresetAvailable requires !IsNew.
                RefreshFavorites();
            }

            // Returns the Modified value sent in, not one produced by the service.
            return (result, id, preset.Modified);
        }

        #endregion

        #region Preset Execution

        private bool IsExecutePresetAvailable(DataExchangePresetListViewItemModel preset)
        {
            if (preset == null || _isDataExchangeRunning)
            {
                return false;
            }

            // A preset must be saved, have no unsaved changes and have no validation error before
            // it can run.
            return UserHasExecutePermission && !preset.IsNew && !preset.IsChanged && string.IsNullOrEmpty(preset.Error);
        }

        /// <summary>
        /// async void command handler. All exceptions are logged here, because nothing else can
        /// observe them.
        /// </summary>
        private async void ExecutePreset(DataExchangePresetListViewItemModel preset)
        {
            try
            {
                // Set before the executor is resolved, so a failure to create the scope or resolve
                // the executor still reaches finally, which clears the flag.
                _isDataExchangeRunning = true;
                var dataExchangeSystemTypeId = preset.DataExchangeSystemTypeId;

                IExecuteDataExchangePresetService executeDataExchangePresetService;

                // Each run gets its own lifetime scope with a unique name, so services resolved
                // for it are disposed when the method ends. The executor is resolved by the
                // preset's system type id.
                using var lts = this._typeResolverService.CreateLifetimeScope($"PresetId-{preset.Id}_Id-{Guid.NewGuid()}");
                executeDataExchangePresetService = lts.Resolve<IExecuteDataExchangePresetService>(dataExchangeSystemTypeId);

                // Kept in the shared field so that Dispose can cancel the run. A save, delete,
                // favourite toggle or refresh started during the run replaces the field.
                _cancellationTokenSource = new CancellationTokenSource();
                // Only the preset id is passed. CanExecute has already required the item to be
                // saved and unchanged before the run starts.
                await executeDataExchangePresetService.RunAsync(preset.Id, _cancellationTokenSource.Token);
            }
            catch (Exception e)
            {
                // The exception is logged with the preset id and name and does not reach the
                // caller.
                Logger.Error(e, $"Failure while executing data exchange preset \"{preset.Id}\" named \"{preset.Name?.Value}\".");
            }
            finally
            {
                _isDataExchangeRunning = false;
                // Posted to the UI thread because the run may finish on another thread, and
                // CanExecute must be re-queried to enable Execute again.
                WpfThreadHelper.BeginInvokeOnUiThread(CommandManager.InvalidateRequerySuggested);
            }
        }

        private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object? sender, MessagingContainerManagerEventArgs e)
        {
            // Refreshes are skipped during logoff or while a load is already in progress.
            if (this.IsReadyToLogoff || IsWaiting)
            {
                return;
            }
            // Queued on the UI thread. The handler returns before the reload starts, and Refresh
            // then applies its own IsActive check.
            WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
        }

        #endregion

        #region Favorites

        private bool IsFavoritePresetAvailable(DataExchangePresetListViewItemModel? preset)
        {
            if (preset is null)
            {
                return false;
            }

            // Unfavouriting is always possible. Favouriting requires a saved preset and a free
            // slot. For example, with a maximum of 5 and 5 favourites, only the existing
            // favourites stay toggleable.
            return preset.IsFavorite || (!preset.IsNew && FavoriteIds.Count() < _maxMainMenuFavoritesCount);
        }

        /// <summary>
        /// Toggles the favourite time stamp and saves the whole preset through SaveChangesAsync. A
        /// favourite is never new, so the update path runs, and that path also rebuilds the main
        /// menu favourites.
        /// </summary>
        private async void FavoritePreset(DataExchangePresetListViewItemModel preset)
        {
            // Repeats the limit check because the command can run without a fresh CanExecute
            // evaluation.
            if (!preset.IsFavorite && FavoriteIds.Count() >= _maxMainMenuFavoritesCount)
            {
                return;
            }

            // Toggles the favourite state: a null time stamp marks a new favourite with the
            // current time, and an existing one clears it.
            preset.FavoriteTimeStamp = preset.FavoriteTimeStamp is null ? _dateTimeInformationProviderService.Now : null;

            _cancellationTokenSource = new CancellationTokenSource();

            // The whole item, configuration included, is copied and saved, so any other pending
            // edits of the row are stored with the favourite change.
            var (result, id, modified) = await SaveChangesAsync(preset, _cancellationTokenSource.Token);

            // On failure, the changed time stamp stays on the item and Commit is not called.
            if (!result)
            {
                var messageInformationProvider = _messageInformationProviders.FirstOrDefault(x => x?.MessageCategoryId == DataExchangeManagementMessageIds.CategoryId);
                var errorMessage = messageInformationProvider?.GetMessageTextOrDefault(id.GetValueOrDefault()) ?? UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                MessageBoxService.Show(errorMessage, UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }

            // Completes the same steps as SaveItemChanges after a successful save.
            preset.Modified = modified ?? _dateTimeInformationProviderService.Now;
            preset.IsNew = false;
            preset.Commit();
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Rebuilds the favourite entries in the main menu from Data. SaveChangesAsync calls it
        /// right after each update call, whether or not the update succeeded, so the menu follows
        /// the in-memory favourite state.
        /// </summary>
        private void RefreshFavorites()
        {
            // Ordered by favourite time stamp, with nulls first, so favourites are re-added to the
            // main menu oldest first and keep their pin order.
            var presets = Data?.OrderBy(preset => preset?.FavoriteTimeStamp).ToList() ?? new List<DataExchangePresetListViewItemModel>();

            foreach (var preset in presets)
            {
                if (preset is { })
                {
                    var menuItem = GetNewPresetMainMenuItem(preset);

                    if (menuItem is { })
                    {
                        // Every entry is removed first, and only favourites are added back. This
                        // keeps the menu free of duplicates and clears any unfavourited preset.
                        MainMenuManagerProviderService!.RemoveMenuItemFromMainMenu(menuItem);

                        if (preset.IsFavorite)
                        {
                            MainMenuManagerProviderService!.AddMenuItemToMainMenu(menuItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a main menu entry identified by the preset id string that runs the preset through
        /// ExecutePresetCommand. A new converter and image are created on every call.
        /// </summary>
        private DataExchangeNavigationItemModel? GetNewPresetMainMenuItem(DataExchangePresetListViewItemModel preset)
        {
            // The default Guid string format is used, eight, four, four, four and twelve hex
            // digits joined by hyphens.
            var id = preset.Id.ToString();
            var converter = new BitmapToBitmapImageConverter();

#pragma warning disable CS8601 // Converter.Convert might return null
            // Converted with no converter parameter and the invariant culture. A null result
            // leaves the entry without a glyph.
            ImageSource? source = (ImageSource?)converter.Convert(IconResources.Data_Exchange_Play, typeof(ImageSource), null, CultureInfo.InvariantCulture);
#pragma warning restore CS8601

            // The preset goes to the constructor and also into CommandParameter, so choosing the
            // entry invokes ExecutePresetCommand with this item under the same CanExecute rules as
            // the grid.
            DataExchangeNavigationItemModel result = new(preset)
            {
                Id = id,
                Glyph = source,
                Command = ExecutePresetCommand,
                CommandParameter = preset
            };

            return result;
        }

        #endregion

        #region Preset Item Model Helper 

        /// <summary>
        /// Loads a stored configuration and wraps it in the item model for its system type. Unknown
        /// types return null. The HiTrack model falls back to an empty pick list when
        /// InitializeHiTrack has not run yet.
        /// </summary>
        private DataExchangePresetListViewItemModel? CreateItemModel(Guid presetId, Guid dataExchangeSystemId)
        {
            // A Guid can never be a compile-time constant, so each case matches through a when
            // guard instead of a constant label.
            switch (dataExchangeSystemId)
            {
                case var _ when dataExchangeSystemId == Signatures.DataExchangeAnnaXimple:
                {
                    // The ! only silences the nullable warning. A null configuration is passed on
                    // to the item configuration as it is.
                    var (preset, deserializedConfiguration) = _loadDataExchangeConfigurationService.Load<XmlConfigurationSetting>(presetId);
                    return new DataExchangePresetListViewItemModel(preset, new XmlItemModelConfiguration(deserializedConfiguration!, _passwordComplexityValidationService, _userMessageInformationProvider!));
                }

                case var _ when dataExchangeSystemId == Signatures.DataExchangeHiTrackCsv:
                {
                    var (preset, deserializedConfiguration) = _loadDataExchangeConfigurationService.Load<HiTrackConfigurationSetting>(presetId);
                    // InitializeHiTrack creates a new pick list each time it runs, so item models
                    // built after a reload receive the newer list.
                    return new DataExchangePresetListViewItemModel(preset, new HiTrackItemModelConfiguration(deserializedConfiguration!, _hiTrackPickList ?? new List<BindableCheckListObject<int>>(), _passwordComplexityValidationService, _userMessageInformationProvider!));
                }

                case var _ when dataExchangeSystemId == Signatures.DataExchangeOz7:
                    {
                    var (preset, deserializedConfiguration) = _loadDataExchangeConfigurationService.Load<Oz7ExportConfigurationSetting>(presetId);
                    return new DataExchangePresetListViewItemModel(preset, new Oz7ItemModelConfiguration(deserializedConfiguration!));
                }

                case var _ when dataExchangeSystemId == Signatures.DataExchangeZalrorioAudble:
                {
                    var (preset, deserializedConfiguration) = _loadDataExchangeConfigurationService.Load<AudbleExportConfigurationSetting>(presetId);
                    return new DataExchangePresetListViewItemModel(preset, new AudbleItemModelConfiguration(deserializedConfiguration!));
                }

                case var _ when dataExchangeSystemId == Signatures.DataExchangeEsp:
                {
                    var (preset, deserializedConfiguration) = _loadDataExchangeConfigurationService.Load<EspConfigurationSetting>(presetId);
                    return new DataExchangePresetListViewItemModel(preset, new S4HItemModelConfiguration(deserializedConfiguration!));
                }

                case var _ when dataExchangeSystemId == Signatures.DataExchangeBavariaSolronor:
                {
                    var (preset, deserializedConfiguration) = _loadDataExchangeConfigurationService.Load<BavariaSolronorExportConfigurationSetting>(presetId);
                    return new DataExchangePresetListViewItemModel(preset, new BavariaSolronorItemModelConfiguration(deserializedConfiguration!));
                }

                default:
                    return null;
            }
        }

        #endregion

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            // PrepareLogoff runs before unsubscribing.
            PrepareLogoff();

            // From here on, message summaries no longer trigger refreshes of this screen.
            _messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;

            // Cancel comes before disposing so a running operation sees the cancellation.
            // Cancellation of a preset run does not depend on the lifetime scope.
            _cancellationTokenSource?.Cancel();
            // This disposes the injected type resolver service itself.
            _typeResolverService.Dispose();
            _cancellationTokenSource?.Dispose();

            // Set only after every step has run. If an earlier step throws, the flag stays false
            // and a later Dispose runs the steps again.
            _isDisposed = true;
        }

        #region Audble

        #region Commands

        private ICommand? _audbleBrowseExportFolderCommand;

        /// <summary>
        /// Created without a CanExecute, so it is always enabled. The browse method handles a
        /// missing dialog service or selection by itself.
        /// </summary>
        public ICommand BrowseExportFolderAudbleCommand => _audbleBrowseExportFolderCommand ??= new DelegateCommand(BrowseExportFolderAudble);

        #endregion

        #region Properties

        /// <summary>
        /// Audble export choices in this order: changed, all and selected patients. Values are the
        /// int form of ExportSelection.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, int>> AudbleExportData
        {
            get => GetProperty(() => AudbleExportData);
            private set => SetProperty(() => AudbleExportData, value);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Recreated on every initialization, replacing the list that the combo box is bound to.
        /// </summary>
        private void InitializeAudble()
        {
            var transferItems = new List<BindableNameValueObject<string, int>>
            {
                CreateEntry(StringResources.Config_ChangedPatients_ComboBox_Item, ExportSelection.ChangedPatientsAndTests),
                CreateEntry(StringResources.Config_AllPatients_ComboBox_Item, ExportSelection.AllPatientsAndTests),
                CreateEntry(StringResources.Config_SelectedPatients_ComboBox_Item, ExportSelection.SelectedPatientsAndTests),
            };
            AudbleExportData = transferItems;
        }

        private void AddItemAudble()
        {
            // When the base class reports actions as suspended, nothing is added and the selection
            // stays unchanged. AddItem has already cleared search and filter before this check
            // runs.
            if (CheckSuspendAnyAction())
            {
                return;
            }

            // A fresh Guid becomes the preset id. It stays the same after the first save, so
            // update, delete and the main menu entry all use it.
            var dataExchangeConfigurationPreset = new DataExchangeConfigurationPreset
            {
                Id = Guid.NewGuid(),
                Name = string.Empty,
                Description = string.Empty,
                DataExchangeSystemTypeId = Signatures.DataExchangeZalrorioAudble,
            };

            // New Audble presets default to changed patients and tests and have no export
            // directory.
            var audbleExportConfigurationSetting = new AudbleExportConfigurationSetting()
            {
                ExportSelection = (int)ExportSelection.ChangedPatientsAndTests,
            };

            var presetListViewItemModel = new DataExchangePresetListViewItemModel(
                dataExchangeConfigurationPreset,
                new AudbleItemModelConfiguration(audbleExportConfigurationSetting))
            { IsNew = true };
            // Union removes duplicates by equality. If Data is null, the new item is not added but
            // is still selected.
            Data = Data?.Union(new[] { presetListViewItemModel });
            SelectedItem = presetListViewItemModel;
        }

        private AudbleExportConfigurationSetting? CopyAudbleItemModelConfiguration(IListViewItemModel itemModel)
        {
            if (itemModel is not AudbleItemModelConfiguration audbleItemModelConfiguration)
            {
                return null;
            }

            // Only the export selection and the export directory are stored for this type.
            var result = new AudbleExportConfigurationSetting()
            {
                ExportSelection = audbleItemModelConfiguration.ExportData,
                ExportDirectory = audbleItemModelConfiguration.ExportFolder,
            };
            return result;
        }

        public void BrowseExportFolderAudble()
        {
            // Without an available dialog service, the command does nothing and shows no message.
            if (FolderBrowserDialogService == null)
            {
                return;
            }
            try
            {
                // This is a hard cast, so a selected item of another configuration type throws
                // InvalidCastException. That exception is caught below and reported as a browse
                // failure.
                var configuration = (AudbleItemModelConfiguration?)SelectedItem?.Configuration;
                // A trailing backslash is appended, so an empty folder gives a start path of just
                // "\\".
                FolderBrowserDialogService.StartPath = configuration?.ExportFolder?.Value + "\\";

                var dialogResult = FolderBrowserDialogService.ShowDialog();
                if (dialogResult && configuration?.ExportFolder is { })
                    configuration.ExportFolder.Value = FolderBrowserDialogService.ResultPath;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while browsing Audble export folder.");
                MessageBoxService.Show(StringResources.CommonFolderBrowserDialogErrorMessage, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }

        #endregion

        #endregion

        #region SOLRONOR Bavaria

        #region Commands

        private ICommand? _browseExportFolderBavariaSolronorCommand;

        public ICommand BrowseExportFolderSolronorBavariaCommand => _browseExportFolderBavariaSolronorCommand ??= new DelegateCommand(BrowseExportFolderBavariaSolronor);

        #endregion

        #region Properties

        /// <summary>
        /// The same three export choices, in the same order, as the Audble list.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, int>> BavariaSolronorExportData
        {
            get => GetProperty(() => BavariaSolronorExportData);
            private set => SetProperty(() => BavariaSolronorExportData, value);
        }

        /// <summary>
        /// File attribute choices stored as the int value of FileAttributes. Normal is 128 and
        /// ReadOnly is 1.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, int>> ExportFileAttributes
        {
            get => GetProperty(() => ExportFileAttributes);
            private set => SetProperty(() => ExportFileAttributes, value);
        }

        #endregion

        #region Helper

        private void InitializeBavariaSolronor()
        {
            var transferItems = new List<BindableNameValueObject<string, int>>
            {
                CreateEntry(StringResources.Config_ChangedPatients_ComboBox_Item, ExportSelection.ChangedPatientsAndTests),
                CreateEntry(StringResources.Config_AllPatients_ComboBox_Item, ExportSelection.AllPatientsAndTests),
                CreateEntry(StringResources.Config_SelectedPatients_ComboBox_Item, ExportSelection.SelectedPatientsAndTests),
            };
            BavariaSolronorExportData = transferItems;

            var attributes = new List<BindableNameValueObject<string, int>>
            {
                CreateFileAttributeEntry(StringResources.FileAttribute_Normal, FileAttributes.Normal),
                CreateFileAttributeEntry(StringResources.FileAttribute_ReadOnly, FileAttributes.ReadOnly)
            };
            ExportFileAttributes = attributes;
        }

        private void AddItemBavariaSolronor()
        {
            if (CheckSuspendAnyAction())
            {
                return;
            }

            var dataExchangeConfigurationPreset = new DataExchangeConfigurationPreset
            {
                Id = Guid.NewGuid(),
                Name = string.Empty,
                Description = string.Empty,
                DataExchangeSystemTypeId = Signatures.DataExchangeBavariaSolronor,
            };

            // FileAttributes.ReadOnly casts to 1, which matches the second ExportFileAttributes
            // entry, so a new preset shows read-only as its export file attribute.
            var bavariaSolronorExportConfigurationSetting = new BavariaSolronorExportConfigurationSetting()
            {
                ExportSelection = (int)ExportSelection.ChangedPatientsAndTests,
                ScreeningAttemptSignificanceDays = 3,
                ScreeningMissedPeriodInDays = 10,
                ExportFileAttributes = (int)FileAttributes.ReadOnly
            };

            var presetListViewItemModel = new DataExchangePresetListViewItemModel(
                dataExchangeConfigurationPreset,
                new BavariaSolronorItemModelConfiguration(bavariaSolronorExportConfigurationSetting))
            { IsNew = true };
            // Unlike the other add methods, a null Data becomes an empty array, so the new item is
            // still not in the list.
            Data = Data?.Union(new[] { presetListViewItemModel }) ?? Array.Empty<DataExchangePresetListViewItemModel>();
            SelectedItem = presetListViewItemModel;
        }

        /// <summary>
        /// The member names differ between the two sides. ScreeningAttemptPeriodDays becomes
        /// ScreeningAttemptSignificanceDays, and ScreeningMissedPeriodDays becomes
        /// ScreeningMissedPeriodInDays. Renaming a member requires changes on both sides.
        /// </summary>
        private BavariaSolronorExportConfigurationSetting? CopyBavariaSolronorItemModelConfiguration(IListViewItemModel itemModel)
        {
            if (itemModel is not BavariaSolronorItemModelConfiguration bavariaSolronorItemModelConfiguration)
            {
                return null;
            }

            var result = new BavariaSolronorExportConfigurationSetting()
            {
                ClinicNumber = bavariaSolronorItemModelConfiguration.ClinicNumber,
                ExportSelection = bavariaSolronorItemModelConfiguration.ExportData,
                ExportDirectory = bavariaSolronorItemModelConfiguration.ExportFolder,
                ScreeningAttemptSignificanceDays = bavariaSolronorItemModelConfiguration.ScreeningAttemptPeriodDays,
                ScreeningMissedPeriodInDays = bavariaSolronorItemModelConfiguration.ScreeningMissedPeriodDays,
                ExportFileAttributes = bavariaSolronorItemModelConfiguration.ExportFileAttribute,
            };
            return result;
        }

        private void BrowseExportFolderBavariaSolronor()
        {
            if (FolderBrowserDialogService == null)
            {
                return;
            }
            try
            {
                // A soft cast. With another configuration type, the dialog still opens at "\\" but
                // the result is discarded.
                var configuration = SelectedItem?.Configuration as BavariaSolronorItemModelConfiguration;
                FolderBrowserDialogService.StartPath = configuration?.ExportFolder?.Value + "\\";

                var dialogResult = FolderBrowserDialogService.ShowDialog();
                if (dialogResult && configuration?.ExportFolder is { })
                    configuration.ExportFolder.Value = FolderBrowserDialogService.ResultPath;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while browsing SOLRONOR Bavaria export folder.");
                MessageBoxService.Show(StringResources.CommonFolderBrowserDialogErrorMessage, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Stores the enum as its int value, matching the int ExportFileAttributes setting.
        /// </summary>
        private static BindableNameValueObject<string, int> CreateFileAttributeEntry(string name, FileAttributes fileAttribute) => new()
        {
            Name = name,
            Value = (int)fileAttribute
        };

        #endregion

        #endregion

        #region HiTrack

        #region Commands

        private ICommand? _hiTrackBrowseImportFolderCommand;

        /// <summary>
        /// Both HiTrack browse commands have no CanExecute. Their methods return quietly when
        /// nothing is selected.
        /// </summary>
        public ICommand BrowseImportFolderHiTrackCommand => _hiTrackBrowseImportFolderCommand ??= new DelegateCommand(BrowseImportFolderHiTrack);

        private ICommand? _hiTrackBrowseExportFolderCommand;

        public ICommand BrowseExportFolderHiTrackCommand => _hiTrackBrowseExportFolderCommand ??= new DelegateCommand(BrowseExportFolderHiTrack);

        #endregion

        #region Properties

        /// <summary>
        /// Unlike the Audble and Bavaria lists, this list starts with all patients, followed by
        /// changed and selected patients.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, int>> HiTrackExportData
        {
            get => GetProperty(() => HiTrackExportData);
            private set => SetProperty(() => HiTrackExportData, value);
        }

        #endregion

        #region Helper

        /// <summary>
        /// Null until the first InitializeHiTrack call, and replaced by a new list on every later
        /// call.
        /// </summary>
        private List<BindableCheckListObject<int>>? _hiTrackPickList;

        private void InitializeHiTrack()
        {
            var transferItems = new List<BindableNameValueObject<string, int>>
            {
                CreateEntry(StringResources.Config_AllPatients_ComboBox_Item, ExportSelection.AllPatientsAndTests),
                CreateEntry(StringResources.Config_ChangedPatients_ComboBox_Item, ExportSelection.ChangedPatientsAndTests),
                CreateEntry(StringResources.Config_SelectedPatients_ComboBox_Item, ExportSelection.SelectedPatientsAndTests),
            };
            HiTrackExportData = transferItems;

            // HiTrack import kinds as bit flags that CopyHiTrackItemModelConfiguration ORs
            // together. Patients takes bit 7 (128) and the others take bits 1 to 6 (2 to 64). Bit
            // 0 is never assigned here.
            _hiTrackPickList = new List<BindableCheckListObject<int>>
            {
                new(StringResources.HiTrackImportKind_Patients, 0b1 << 7),
                new(StringResources.HiTrackImportKind_Pediatricians, 0b1 << 1),
                new(StringResources.HiTrackImportKind_Audiologists, 0b1 << 2),
                new(StringResources.HiTrackImportKind_Screeners, 0b1 << 3),
                new(StringResources.HiTrackImportKind_NurseryTypes, 0b1 << 4),
                new(StringResources.HiTrackImportKind_RaceTypes, 0b1 << 5),
                new(StringResources.HiTrackImportKind_Hospitials, 0b1 << 6)
            };
        }

        private void AddItemHiTrack()
        {
            if (CheckSuspendAnyAction())
            {
                return;
            }

            var dataExchangeConfigurationPreset = new DataExchangeConfigurationPreset
            {
                Id = Guid.NewGuid(),
                Name = string.Empty,
                Description = string.Empty,
                DataExchangeSystemTypeId = Signatures.DataExchangeHiTrackCsv,
            };

            // A new HiTrack preset has both export and import enabled, empty directories, no
            // default site or profile, an empty default password, and all seven import kinds
            // selected through the HiTrackImportKind flags.
            var hiTrackConfigurationSetting = new HiTrackConfigurationSetting()
            {
                IsExport = true,
                ExportSelection = (int)ExportSelection.ChangedPatientsAndTests,
                ExportDirectory = string.Empty,
                IsImport = true,
                ImportDirectory = string.Empty,
                PickListImportSelection = (int)(HiTrackImportKind.Patients |
                                                HiTrackImportKind.Pediatricians |
                                                HiTrackImportKind.Audiologists |
                                                HiTrackImportKind.Screeners |
                                                HiTrackImportKind.NurseryTypes |
                                                HiTrackImportKind.RaceTypes |
                                                HiTrackImportKind.Hospitals),
                DefaultSiteId = null,
                DefaultProfileId = null,
                DefaultPassword = string.Empty,
            };

            var presetListViewItemModel = new DataExchangePresetListViewItemModel(
                dataExchangeConfigurationPreset,
                new HiTrackItemModelConfiguration(
                                              hiTrackConfigurationSetting,
                                              _hiTrackPickList ?? new List<BindableCheckListObject<int>>(),
                                              _passwordComplexityValidationService,
                                              _userMessageInformationProvider!))
            { IsNew = true };
            Data = Data?.Union(new[] { presetListViewItemModel });
            SelectedItem = presetListViewItemModel;
        }

        private HiTrackConfigurationSetting? CopyHiTrackItemModelConfiguration(IListViewItemModel itemModel)
        {
            if (itemModel is not HiTrackItemModelConfiguration hiTrackItemModelConfiguration)
            {
                return null;
            }

            // PickListImportSelection ORs together the Value of every checked pick-list entry,
            // starting from 0. For example, Patients (128) and Screeners (8) checked give 136, and
            // nothing checked gives 0. A missing PickListSelection gives null. Missing flags
            // become false, and a missing export selection becomes 0.
            var result = new HiTrackConfigurationSetting()
            {
                IsExport = hiTrackItemModelConfiguration.IsExportActive?.Value ?? false,
                ExportSelection = hiTrackItemModelConfiguration.ExportData?.Value ?? 0,
                ExportDirectory = hiTrackItemModelConfiguration.ExportFolder?.Value,
                IsImport = hiTrackItemModelConfiguration.IsImportActive?.Value ?? false,
                ImportDirectory = hiTrackItemModelConfiguration.ImportFolder?.Value,
                PickListImportSelection = hiTrackItemModelConfiguration.PickListSelection?.Value?.Where(p => p?.IsChecked?.Value == true).Aggregate(0, (p, r) => p | r.Value),
                DefaultPassword = hiTrackItemModelConfiguration.Password?.Value,
                DefaultProfileId = hiTrackItemModelConfiguration.Profile?.Value,
                DefaultSiteId = hiTrackItemModelConfiguration.Site?.Value,
            };
            return result;
        }

        public void BrowseImportFolderHiTrack()
        {
            if (FolderBrowserDialogService == null)
            {
                return;
            }
            try
            {
                // Hard cast: a selected row of another type throws, and the catch below reports it
                // as a browse failure. No selection returns without a dialog.
                var configuration = (HiTrackItemModelConfiguration?)SelectedItem?.Configuration;
                if (configuration is null)
                {
                    return;
                }

                FolderBrowserDialogService.StartPath = configuration.ImportFolder?.Value + "\\";

                var dialogResult = FolderBrowserDialogService.ShowDialog();
                if (dialogResult && configuration.ImportFolder is { })
                    configuration.ImportFolder.Value = FolderBrowserDialogService.ResultPath;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while browsing HiTrack import folder.");
                MessageBoxService.Show(StringResources.CommonFolderBrowserDialogErrorMessage, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }

        public void BrowseExportFolderHiTrack()
        {
            if (FolderBrowserDialogService == null)
            {
                return;
            }
            try
            {
                // Same cast rules as the import browse above, applied to the export folder.
                var configuration = (HiTrackItemModelConfiguration?)SelectedItem?.Configuration;
                if (configuration is null)
                {
                    return;
                }

                FolderBrowserDialogService.StartPath = configuration.ExportFolder?.Value + "\\";

                var dialogResult = FolderBrowserDialogService.ShowDialog();
                if (dialogResult && configuration.ExportFolder is { })
                    configuration.ExportFolder.Value = FolderBrowserDialogService.ResultPath;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while browsing HiTrack export folder.");
                MessageBoxService.Show(StringResources.CommonFolderBrowserDialogErrorMessage, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }

        #endregion

        #endregion

        #region PRISARIA

        /// <summary>
        /// Builds the profile levels the logged-on user may assign: a level passes when its Level
        /// is at or below the user's own hierarchy level, and an unauthenticated user counts as
        /// level 0.
        /// </summary>
        private void InitializeEsp()
        {
            // This loads the hierarchy level list synchronously on every initialization, including
            // from InitializeAsync.
            var allowedProfiles = _loadUserProfileHierarchyLevelListService.Load(true).Where(hl =>
            {
                var loggedUserProfileHierarchyLevel = _userManagementSystemInformationService.AuthenticationUserInformation?.UserProfileHierarchyLevel ?? 0;
                // The comparison is inclusive, so a profile at exactly the user's level is
                // allowed. For example, a user at level 2 may pick levels 0, 1 and 2 but not 3.
                return loggedUserProfileHierarchyLevel >= hl.Level;
            }).Select(hl => hl.Id).ToList();
        }

        private void AddItemS4H()
        {
            if (CheckSuspendAnyAction())
            {
                return;
            }

            var dataExchangeConfigurationPreset = new DataExchangeConfigurationPreset
            {
                Id = Guid.NewGuid(),
                Name = string.Empty,
                Description = string.Empty,
                DataExchangeSystemTypeId = Signatures.DataExchangeEsp,
            };

            // Created with all settings at their defaults. No type-specific values are preset for
            // this type.
            var s4HConfigurationSetting = new EspConfigurationSetting();

            var presetListViewItemModel = new DataExchangePresetListViewItemModel(
                dataExchangeConfigurationPreset,
                new S4HItemModelConfiguration(s4HConfigurationSetting))
            { IsNew = true };
            Data = Data?.Union(new[] { presetListViewItemModel });
            SelectedItem = presetListViewItemModel;
        }

        /// <summary>
        /// Only the manufacturer, home site, remote address and default profile are stored for this
        /// type.
        /// </summary>
        private EspConfigurationSetting? CopyEspItemModelConfiguration(IListViewItemModel itemModel)
        {
            if (itemModel is not S4HItemModelConfiguration espItemModelConfiguration)
            {
                return null;
            }

            var result = new EspConfigurationSetting()
            {
                ManufacturerId = espItemModelConfiguration.ManufacturerId,
                HomeSite = espItemModelConfiguration.Site,
                EspRemoteAddress = espItemModelConfiguration.RemoteAddress,
                DefaultUserProfileId = espItemModelConfiguration.Profile,
            };
            return result;
        }

        #endregion

        #region Oz7

        #region Commands

        private ICommand? _oz7BrowseExportFolderCommand;

        public ICommand BrowseExportFolderOz7Command => _oz7BrowseExportFolderCommand ??= new DelegateCommand(BrowseExportFolderOz7);

        #endregion

        #region Properties

        /// <summary>
        /// Oz7 offers new tests as its first choice, where the other types offer changed patients.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, int>> Oz7ExportData
        {
            get => GetProperty(() => Oz7ExportData);
            private set => SetProperty(() => Oz7ExportData, value);
        }

        #endregion

        #region Helper

        private void InitializeOz7()
        {
            var transferItems = new List<BindableNameValueObject<string, int>>
            {
                CreateEntry(StringResources.Oz7_ExportSelection_NewTests, ExportSelection.NewTests),
                CreateEntry(StringResources.Oz7_ExportSelection_AllPatientsAndTests, ExportSelection.AllPatientsAndTests),
                CreateEntry(StringResources.Oz7_ExportSelection_SelectedPatientsAndTests, ExportSelection.SelectedPatientsAndTests),
            };
            Oz7ExportData = transferItems;
        }

        private void AddItemOz7()
        {
            if (CheckSuspendAnyAction())
            {
                return;
            }

            var dataExchangeConfigurationPreset = new DataExchangeConfigurationPreset
            {
                Id = Guid.NewGuid(),
                Name = string.Empty,
                Description = string.Empty,
                DataExchangeSystemTypeId = Signatures.DataExchangeOz7,
            };

            var oz7ExportConfigurationSetting = new Oz7ExportConfigurationSetting()
            {
                ExportSelection = (int)ExportSelection.ChangedPatientsAndTests,
            };

            var presetListViewItemModel = new DataExchangePresetListViewItemModel(
                dataExchangeConfigurationPreset,
                new Oz7ItemModelConfiguration(oz7ExportConfigurationSetting))
            { IsNew = true };
            Data = Data?.Union(new[] { presetListViewItemModel });
            SelectedItem = presetListViewItemModel;
        }

        private Oz7ExportConfigurationSetting? CopyOz7ItemModelConfiguration(IListViewItemModel itemModel)
        {
            if (itemModel is not Oz7ItemModelConfiguration oz7ItemModelConfiguration)
            {
                return null;
            }

            // A missing ExportData becomes selection 0, and a missing ExportFolder becomes a null
            // directory.
            var result = new Oz7ExportConfigurationSetting()
            {
                ExportSelection = oz7ItemModelConfiguration.ExportData?.Value ?? 0,
                ExportDirectory = oz7ItemModelConfiguration.ExportFolder?.Value
            };
            return result;
        }

        private void BrowseExportFolderOz7()
        {
            if (FolderBrowserDialogService == null)
            {
                return;
            }
            try
            {
                // Hard cast as in the HiTrack browse methods. A non-Oz7 selection throws and is
                // reported by the catch below.
                var configuration = (Oz7ItemModelConfiguration?)SelectedItem?.Configuration;
                if (configuration is null)
                {
                    return;
                }

                FolderBrowserDialogService.StartPath = configuration.ExportFolder?.Value + "\\";

                var dialogResult = FolderBrowserDialogService.ShowDialog();
                if (dialogResult && configuration.ExportFolder is { })
                    configuration.ExportFolder.Value = FolderBrowserDialogService.ResultPath;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while browsing Oz7 export folder.");
                MessageBoxService.Show(StringResources.CommonFolderBrowserDialogErrorMessage, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }

        #endregion

        #endregion

        #region Xml

        #region Commands

        private ICommand? _xmlBrowseImportFolderCommand;

        public ICommand BrowseImportFolderXmlCommand => _xmlBrowseImportFolderCommand ??= new DelegateCommand(BrowseImportFolderXml);

        private ICommand? _xmlBrowseExportFolderCommand;

        public ICommand BrowseExportFolderXmlCommand => _xmlBrowseExportFolderCommand ??= new DelegateCommand(BrowseExportFolderXml);

        #endregion

        #region Properties

        /// <summary>
        /// Same order as HiTrackExportData: all, changed, then selected patients.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, int>> XmlExportData
        {
            get => GetProperty(() => XmlExportData);
            private set => SetProperty(() => XmlExportData, value);
        }

        #endregion

        #region Helper

        private void InitializeXml()
        {
            var transferItems = new List<BindableNameValueObject<string, int>>
            {
                CreateEntry(StringResources.Config_AllPatients_ComboBox_Item, ExportSelection.AllPatientsAndTests),
                CreateEntry(StringResources.Config_ChangedPatients_ComboBox_Item, ExportSelection.ChangedPatientsAndTests),
                CreateEntry(StringResources.Config_SelectedPatients_ComboBox_Item, ExportSelection.SelectedPatientsAndTests),
            };
            XmlExportData = transferItems;
        }

        /// <summary>
        /// Stores the enum as its int value, which matches the int ExportSelection fields in the
        /// settings.
        /// </summary>
        private static BindableNameValueObject<string, int> CreateEntry(string name, ExportSelection selection) => new()
        {
            Name = name,
            Value = (int)selection
        };

        private void AddItemXml()
        {
            if (CheckSuspendAnyAction())
            {
                return;
            }

            var dataExchangeConfigurationPreset = new DataExchangeConfigurationPreset
            {
                Id = Guid.NewGuid(),
                Name = string.Empty,
                Description = string.Empty,
                DataExchangeSystemTypeId = Signatures.DataExchangeAnnaXimple,
            };

            // New XML presets enable both import and export and default to changed patients.
            // Directories, profile and password stay unset.
            var xmlConfigurationSetting = new XmlConfigurationSetting()
            {
                IsImport = true,
                IsExport = true,
                ExportSelection = (int)ExportSelection.ChangedPatientsAndTests,
            };

            var presetListViewItemModel = new DataExchangePresetListViewItemModel(
                dataExchangeConfigurationPreset,
                new XmlItemModelConfiguration(
                                              xmlConfigurationSetting,
                                              _passwordComplexityValidationService,
                                              _userMessageInformationProvider!))
            { IsNew = true };
            Data = Data?.Union(new[] { presetListViewItemModel });
            SelectedItem = presetListViewItemModel;
        }

        private XmlConfigurationSetting? CopyXmlItemModelConfiguration(IListViewItemModel itemModel)
        {
            if (itemModel is not XmlItemModelConfiguration xmlItemModelConfiguration)
            {
                return null;
            }

            // The XML copy stores a default profile and password but no default site, unlike the
            // HiTrack copy.
            var result = new XmlConfigurationSetting()
            {
                IsExport = (bool)(xmlItemModelConfiguration.IsExportActive),
                ExportSelection = xmlItemModelConfiguration.ExportData?.Value ?? 0,
                ExportDirectory = xmlItemModelConfiguration.ExportFolder?.Value,
                IsImport = (bool)(xmlItemModelConfiguration.IsImportActive),
                ImportDirectory = xmlItemModelConfiguration.ImportFolder?.Value,
                DefaultUserProfileId = xmlItemModelConfiguration.Profile?.Value,
                DefaultUserPassword = xmlItemModelConfiguration.Password?.Value
            };
            return result;
        }

        private void BrowseImportFolderXml()
        {
            if (FolderBrowserDialogService == null)
            {
                return;
            }
            try
            {
                // Hard cast: a non-XML selection throws and is reported as a browse failure. No
                // selection returns quietly.
                var configuration = (XmlItemModelConfiguration?)SelectedItem?.Configuration;
                if (configuration is null)
                {
                    return;
                }

                FolderBrowserDialogService.StartPath = configuration.ImportFolder?.Value + "\\";

                var dialogResult = FolderBrowserDialogService.ShowDialog();
                if (dialogResult && configuration.ImportFolder is { })
                    configuration.ImportFolder.Value = FolderBrowserDialogService.ResultPath;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while browsing XML import folder.");
                MessageBoxService.Show(StringResources.CommonFolderBrowserDialogErrorMessage, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }

        private void BrowseExportFolderXml()
        {
            if (FolderBrowserDialogService == null)
            {
                return;
            }
            try
            {
                // Same cast rules as the XML import browse, applied to the export folder.
                var configuration = (XmlItemModelConfiguration?)SelectedItem?.Configuration;
                if (configuration is null)
                {
                    return;
                }

                FolderBrowserDialogService.StartPath = configuration.ExportFolder?.Value + "\\";

                var dialogResult = FolderBrowserDialogService.ShowDialog();
                if (dialogResult && configuration.ExportFolder is { })
                    configuration.ExportFolder.Value = FolderBrowserDialogService.ResultPath;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failure while browsing XML export folder.");
                MessageBoxService.Show(StringResources.CommonFolderBrowserDialogErrorMessage, DialogResources.UiDialogTitle_Error, MessageBoxButton.OK);
            }
        }

        #endregion

        #endregion

        #region Icons

        /// <summary>
        /// Converts an embedded bitmap resource into a WPF image. The result may be null, which
        /// leaves the button without a glyph.
        /// </summary>
        private ImageSource? CreateIcon(Bitmap? icon)
        {
            return (ImageSource?)_bitmapToBitmapImageConverter.Convert(icon, typeof(ImageSource), null, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
