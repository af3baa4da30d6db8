/*
 * Backs a user administration list in WPF. Initialization, either blocking or async, first loads
 * configuration and the status, language, profile, site and facility lookup lists. It then builds
 * one row per stored user from those lookups, and each row shares the view model's status list,
 * language list and facility dictionary. Editing rights come from comparing the logged-in user's
 * profile hierarchy level with each profile's level. Save, delete and unlock call the user
 * services and report failures in message boxes. A messaging event triggers a refresh on the UI
 * thread, and Dispose unsubscribes and cancels the most recent operation.
 */
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels;
using QuareVel.ANNA.Modules.UserAndProfile.Models.User;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.FacilityManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.SiteManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace QuareVel.ANNA.Modules.UserAndProfile.ViewModels.User
{
    /// <summary>
    /// ViewModel used by user control that provides an interface
    /// to view, add, edit and delete system users
    /// </summary>
    public class UserListViewModel : ListViewModelBase<UserListViewItemModel>, IUserListViewModel, IDisposable
    {
        #region Fields

        /// <summary>
        /// Loads the stored users; both initialization paths build one row per returned user.
        /// </summary>
        private readonly ILoadUserListService _loadActiveUserListService;
        private readonly ISaveUserService _saveUserService;
        private readonly IDeleteUserService _deleteUserService;
        private readonly ILoadProfileListService _loadProfileListService;
        private readonly ILoadUserProfileHierarchyLevelListService _loadUserProfileHierarchyLevelListService;
        private readonly ILoadSiteListService _loadSitesService;
        private readonly ILoadFacilityListService _loadFacilitiesService;
        private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;
        private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
        private readonly IProvideApplicationLanguageListService _applicationLanguageListService;
        /// <summary>
        /// The provider whose MessageCategoryId equals UserManagementMessageIds.CategoryId is
        /// looked up again each time it is needed. When none matches, null is passed to the rows
        /// and failure messages fall back to a generic resource text.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
        private readonly IMessagingContainerManagerService _messagingContainerManagerService;
        private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserManagementConfigurationServiceService;
        private readonly ILoadConfigurationService<QuareVel.SystemConfigurationManagement.Model.CommonSystemConfiguration> _loadCommonSystemConfigurationService;
        /// <summary>
        /// Maps a site id to the facility entries of that site. It is built during initialization,
        /// then handed both to the loaded rows and to rows created by AddItem. Facilities without a
        /// site id are not in it, and it is null until initialization has run.
        /// </summary>
        private Dictionary<Guid, IEnumerable<BindableNameValueObject<string, Guid?>>> _siteFacilityLookupDictionary;
        /// <summary>
        /// Cached at initialization and read by AddItem for the default language; the
        /// null-conditional reads there give null while it is unset.
        /// </summary>
        private QuareVel.SystemConfigurationManagement.Model.CommonSystemConfiguration? _commonSystemConfiguration;
        /// <summary>
        /// Cached at initialization and read by AddItem for the default profile id.
        /// </summary>
        private UserManagementConfiguration? _userManagementConfiguration;
        /// <summary>
        /// Replaced with a new instance by every save, delete, refresh and unlock. Dispose can
        /// reach only the most recent instance.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Set last in Dispose. It makes a second Dispose return at once and keeps a failed refresh
        /// from showing a message box after disposal.
        /// </summary>
        private bool _isDisposed;
        #endregion

        #region Properties - Override

        /// <summary>
        /// Overrides a permission for user save and new action
        /// </summary>
        protected override Guid? UserSavePermission =>
            UserProfileManagementPermissions.AddAndEditUsers;

        /// <summary>
        /// Adding a user needs the same permission as saving one.
        /// </summary>
        protected override Guid? UserAddPermission =>
            UserProfileManagementPermissions.AddAndEditUsers;

        /// <summary>
        /// Deleting has its own permission, separate from add and edit.
        /// </summary>
        protected override Guid? UserDeletePermission =>
            UserProfileManagementPermissions.DeleteUsers;

        #endregion

        #region Properties
        /// <summary>
        /// Indication whether the currently logged user has unlock function (reset)
        /// </summary>
        public bool UserHasUnlockPermission { get => VerifyAccessPermissionService.HasPermission(UserProfileManagementPermissions.ResetUsers); }

        /// <summary>
        /// Profiles list used for editors.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Guid>> Profiles
        {
            // Holds profile entries sorted by name. Each entry was built with an enabled flag that
            // is true when the logged-in user's hierarchy level is at least the profile's level.
            // The private setter means only initialization replaces it.
            get => GetProperty(() => Profiles);
            private set => SetProperty(() => Profiles, value);
        }

        /// <summary>
        /// List of sites that can be assigned to users.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, Guid?>> Sites
        {
            // Only sites loaded as active appear here, sorted by name. Rows receive the same entry
            // objects, so a user whose site is not active gets no selected site.
            get => GetProperty(() => Sites);
            private set => SetProperty(() => Sites, value);
        }

        /// <summary>
        /// List of languages to assigne to the user
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, string>> Languages
        {
            // Each entry shows a language's native name and stores its code. AddItem matches the
            // code against the system language.
            get => GetProperty(() => Languages);
            private set => SetProperty(() => Languages, value);
        }

        /// <summary>
        /// List of statuses to assign to the user
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, bool>> Statuses
        {
            // Always holds two entries, true first and false second, so AddItem's FirstOrDefault
            // gives new users the true status.
            get => GetProperty(() => Statuses);
            private set => SetProperty(() => Statuses, value);
        }

        /// <summary>
        /// Quantity of locked account users.
        /// </summary>
        public int UsersLockedCount { get => (Data?.Count(u => u.IsLocked) ?? 0); }
        #endregion

        #region Commands
        /// <summary>
        /// Created on first read and then reused. Its can-execute check is IsRefreshAvailable.
        /// </summary>
        private ICommand _refreshCommand;
        /// <summary>
        /// Refresh command
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ??= new DelegateCommand(Refresh, IsRefreshAvailable);

        /// <summary>
        /// The command parameter is the row to unlock. The can-execute check ignores that row and
        /// tests only waiting state, permission and layout mode.
        /// </summary>
        private ICommand _unlockUserCommand;
        /// <summary>
        /// Reset user account command, removing all locks
        /// </summary>
        public ICommand UnlockUserCommand => _unlockUserCommand ??= new DelegateCommand<UserListViewItemModel>(UnlockUser, IsUnlockuserAvailable);
        #endregion

        #region Constructor
        /// <summary>
        /// Creates instance of the <see cref="UserListViewModel"/> class
        /// </summary>
        /// <param name="logFactoryService">Creates logger intance</param>
        /// <param name="messagingContainerManagerService">Messaging Container Manager service.</param>
        /// <param name="loadActiveUserListService">Loads all active users</param>
        /// <param name="saveUserService">Saves user with username and password</param>
        /// <param name="deleteUserService">Deletes user account</param>
        /// <param name="loadProfileListService">Load all active user profiles to be used as user parameter</param>
        /// <param name="passwordComplexityValidationService">Validates password complexty service</param>
        /// <param name="userManagementSystemInformationService">Verifies USM state, validity and provides additional information</param>
        /// <param name="loadUserManagementConfigurationServiceService">Loads Usermanagement configuration settings</param>
        /// <param name="loadCommonSystemConfigurationService">Loads common system configuration</param>
        /// <param name="messageInformationProviders">Provides USM message informations</param>
        /// <param name="accessPermissionVerificationService">Provides permitted action service</param>
        public UserListViewModel(
            ILogFactoryService logFactoryService,
            ILoadUserListService loadActiveUserListService,
            ISaveUserService saveUserService,
            IDeleteUserService deleteUserService,
            IValidatePasswordComplexityService passwordComplexityValidationService,
            IProvideApplicationLanguageListService applicationLanguageListService,
            IApplicationSystemInformationService applicationSystemInformationService,
            ILoadProfileListService loadProfileListService,
            ILoadUserProfileHierarchyLevelListService loadUserProfileHierarchyLevelListService,
            ILoadSiteListService loadSitesService,
            ILoadFacilityListService loadFacilitiesService,
            IMessagingContainerManagerService messagingContainerManagerService,
            IUserManagementSystemInformationService userManagementSystemInformationService,
            ILoadConfigurationService<UserManagementConfiguration> loadUserManagementConfigurationServiceService,
            ILoadConfigurationService<QuareVel.SystemConfigurationManagement.Model.CommonSystemConfiguration> loadCommonSystemConfigurationService,
            IProvideMessageIdInformationService[] messageInformationProviders,
            IVerifyAccessPermissionService accessPermissionVerificationService,
            QuareVel.SystemConfigurationManagement.Contracts.Services.ILoadSystemConfigurationService<QuareVel.SystemConfigurationManagement.Model.DataConfirmationSystemConfiguration> loadSystemConfigurationService,
            QuareVel.SystemConfigurationManagement.Contracts.Services.ILoadSystemConfigurationService<QuareVel.ANNA.UserInterface.Models.UiLayoutConfiguration> layoutConfigurationLoadService,
        QuareVel.SystemConfigurationManagement.Contracts.Services.ISaveSystemConfigurationService<QuareVel.ANNA.UserInterface.Models.UiLayoutConfiguration> layoutConfigurationSaveService)
            : base(logFactoryService, accessPermissionVerificationService,
                  applicationSystemInformationService, loadSystemConfigurationService,
                  layoutConfigurationLoadService, layoutConfigurationSaveService)
        {
            // Each injected service is checked here and throws ArgumentNullException when missing.
            // The services forwarded to the base constructor are not checked here.
            _loadActiveUserListService = loadActiveUserListService ?? throw new ArgumentNullException(nameof(loadActiveUserListService));
            _saveUserService = saveUserService ?? throw new ArgumentNullException(nameof(saveUserService));
            _deleteUserService = deleteUserService ?? throw new ArgumentNullException(nameof(deleteUserService));
            _passwordComplexityValidationService = passwordComplexityValidationService ?? throw new ArgumentNullException(nameof(passwordComplexityValidationService));
            _applicationLanguageListService = applicationLanguageListService ?? throw new ArgumentNullException(nameof(applicationLanguageListService));

            // The array must not be null, but it may be empty, in which case no message provider
            // is found later.
            _messageInformationProviders = messageInformationProviders ?? throw new ArgumentNullException(nameof(messageInformationProviders));
            _loadProfileListService = loadProfileListService ?? throw new ArgumentNullException(nameof(loadProfileListService));
            _loadUserProfileHierarchyLevelListService = loadUserProfileHierarchyLevelListService ?? throw new ArgumentNullException(nameof(loadUserProfileHierarchyLevelListService));
            _loadSitesService = loadSitesService ?? throw new ArgumentNullException(nameof(loadSitesService));
            _loadFacilitiesService = loadFacilitiesService ?? throw new ArgumentNullException(nameof(loadFacilitiesService));
            _messagingContainerManagerService = messagingContainerManagerService ??
                throw new ArgumentNullException(nameof(messagingContainerManagerService));

            _userManagementSystemInformationService = userManagementSystemInformationService ?? throw new ArgumentNullException(nameof(userManagementSystemInformationService));

            _loadUserManagementConfigurationServiceService = loadUserManagementConfigurationServiceService ?? throw new ArgumentNullException(nameof(loadUserManagementConfigurationServiceService));
            _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));

            // The event handler keeps a reference to this instance inside the messaging service
            // until Dispose removes it.
            messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;
        }
        #endregion

        #region Methods - Override

        /// <summary>
        /// Initiates the view model data
        /// </summary>
        /// <param name="parameter">A parameter in appropriate type</param>
        /// <param name="cancellationToken">The asynchronous operation token to abort</param>
        /// <returns>An awaitable <see cref="Task"/></returns>
        public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            // The finally block resets IsWaiting even when a load throws or is cancelled. The
            // exception still reaches the caller, and Refresh is where it is caught.
            try
            {
                IsWaiting = true;
                // Configuration loads are synchronous even on this async path. Their results are
                // cached for AddItem.
                _commonSystemConfiguration = _loadCommonSystemConfigurationService.Load();
                _userManagementConfiguration = _loadUserManagementConfigurationServiceService.Load();

                // A new status list is built on each initialization, and this same list instance
                // is passed to every row.
                var statuses = new List<BindableNameValueObject<string, bool>>();
                statuses.AddRange(new BindableNameValueObject<string, bool>[]
                {
                    new() { Name = ModelResources.QuareVel__UserManagement__Model__User__IsActive_True, Value = true },
                    new() { Name = ModelResources.QuareVel__UserManagement__Model__User__IsActive_False, Value = false }
                });

                Statuses = statuses;

                // ToList makes Languages and the rows share one materialized list.
                var languages = _applicationLanguageListService.Get().Select(l => new BindableNameValueObject<string, string> { Name = l.nativeName, Value = l.code}).ToList();
                Languages = languages;

                // A logged-in user without a hierarchy level counts as level 0. For example, at
                // logged level 2 a profile of level 3 gets false, because 2 >= 3 fails, while a
                // profile of level 1 gets true.
                int loggedUserProfileHierarchyLevel = _userManagementSystemInformationService.AuthenticationUserInformation.UserProfileHierarchyLevel ?? 0;

                var dbUserProfiles = (await _loadProfileListService.LoadAsync(cancellationToken)).ToList();
                var dbUserProfileHierarchyLevels = (await _loadUserProfileHierarchyLevelListService.LoadAsync(true, cancellationToken)).ToList();

                // A profile whose hierarchy level id matches no loaded level counts as level 0
                // when its enabled flag is computed.
                var availableUserProfile = dbUserProfiles.Select(up =>
                {
                    int upLevel = dbUserProfileHierarchyLevels.FirstOrDefault(uphl => uphl.Id == up.UserProfileHierarchyLevelId)?.Level ?? 0;
                    return new EnableableBindableNameValueObject<string, Guid>(up.Name, up.Id, loggedUserProfileHierarchyLevel >= upLevel);
                }).ToList();

                // OrderBy is not materialized here, so Profiles re-sorts the list each time it is
                // enumerated. The entries themselves stay the same objects.
                Profiles = availableUserProfile.OrderBy(p => p.Name);

                // May be null. Rows receive whatever is found here.
                var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

                var loadedSites = await _loadSitesService.LoadAsync(true, cancellationToken: cancellationToken);
                // Null sites are dropped before mapping.
                var activeSites = loadedSites.Where(s => s != null).Select(s => new BindableNameValueObject<string, Guid?>
                {
                    Name = s.Name,
                    Value = s.Id
                }).ToList();

                // Sorting keeps the same entry objects as activeSites, so a row's selected site is
                // one of the entries in Sites.
                Sites = activeSites.OrderBy(s => s?.Name).ToList();

                // Groups facilities by site. For example, facilities A and B on site S1 and C with
                // no site give {S1: [A, B]}, and C is dropped. GroupBy yields each key once, so
                // Add never meets a duplicate key.
                Dictionary<Guid, IEnumerable<BindableNameValueObject<string, Guid?>>> siteFacilityLookupDictionary = [];
                List<Facility> loadedFacilities = [.. await _loadFacilitiesService.LoadAsync(false, cancellationToken: cancellationToken)];
                IEnumerable<IGrouping<Guid?, Facility>> filteredFacilitiesBySite = loadedFacilities?.GroupBy(f => f?.SiteId);

                foreach (IGrouping<Guid?, Facility> grFac in filteredFacilitiesBySite)
                {
                    List<BindableNameValueObject<string, Guid?>> facilityListItems = [];
                    foreach (Facility facility in grFac)
                    {
                        facilityListItems.Add(new BindableNameValueObject<string, Guid?>(facility.Name, facility.Id));
                    }
                    // Only groups with a site id are stored. The null-key group, which holds
                    // facilities without a site, is skipped.
                    if (grFac.Key.HasValue)
                    {
                        siteFacilityLookupDictionary.Add(grFac.Key.Value, facilityListItems);
                    }
                }

                // The field is assigned only after every group has been added. The rows built
                // below share this same instance.
                _siteFacilityLookupDictionary = siteFacilityLookupDictionary;

                var users = await _loadActiveUserListService.LoadAsync(false, cancellationToken: cancellationToken);
                // The Select is lazy, and ToList further down runs it exactly once. Each row's
                // flag compares the logged-in user's level with the level of the profile actually
                // assigned to that user. For example, logged level 1 against an assigned level 2
                // gives false, and an unknown profile counts as level 0.
                var userItems = users.Select(u =>
                {
                    var dbProfile = dbUserProfiles.FirstOrDefault(p => p.Id == u.ProfileId);
                    // The level comes from the stored profile, not from the enabled flag of the
                    // list entry. A user whose profile is missing gets level 0.
                    int actuallyAssignedProfileHierachyLevel = dbUserProfileHierarchyLevels.FirstOrDefault(uphl => uphl.Id == dbProfile?.UserProfileHierarchyLevelId)?.Level ?? 0;
                    // Null when the user's profile is not among the loaded profiles.
                    var selectedProfile = availableUserProfile.FirstOrDefault(up => up.Value == u.ProfileId);
                    // Null when the user's site is not an active site.
                    var selectedSite = activeSites.FirstOrDefault(s => s.Value == u.SiteId);

                    var userItem = new UserListViewItemModel(_passwordComplexityValidationService,
                        userManagementMessageService, u, selectedProfile,
                        selectedSite, siteFacilityLookupDictionary, languages,
                        loggedUserProfileHierarchyLevel >= actuallyAssignedProfileHierachyLevel, statuses);

                    return userItem;
                });

                // ToList stops rows from being rebuilt each time Data is enumerated.
                Data = userItems.ToList();
                // UsersLockedCount is computed from Data and has no setter, so the change is
                // announced explicitly once the new rows are in place.
                RaisePropertyChanged(nameof(UsersLockedCount));
                await base.InitializeAsync(parameter, cancellationToken);
                // UserHasUnlockPermission asks the permission service on every read and raises
                // nothing itself, so bindings are told here to read it again.
                RaisePropertyChanged(() => UserHasUnlockPermission);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Initiates the view model data
        /// </summary>
        /// <param name="parameter">A parameter in appropriate type</param>
        public override void Initialize(object parameter)
        {
            // Runs the same steps as InitializeAsync through the blocking loads, with the same
            // finally reset of IsWaiting.
            try
            {
                IsWaiting = true;
                _commonSystemConfiguration = _loadCommonSystemConfigurationService.Load();
                _userManagementConfiguration = _loadUserManagementConfigurationServiceService.Load();

                var statuses = new List<BindableNameValueObject<string, bool>>();
                statuses.AddRange(new BindableNameValueObject<string, bool>[]
                {
                    new() { Name = ModelResources.QuareVel__UserManagement__Model__User__IsActive_True, Value = true },
                    new() { Name = ModelResources.QuareVel__UserManagement__Model__User__IsActive_False, Value = false }
                });

                Statuses = statuses;

                var languages = _applicationLanguageListService.Get().Select(l => new BindableNameValueObject<string, string> { Name = l.nativeName, Value = l.code }).ToList();
                Languages = languages;

                int loggedUserProfileHierarchyLevel = _userManagementSystemInformationService.AuthenticationUserInformation.UserProfileHierarchyLevel ?? 0;

                var dbUserProfiles = _loadProfileListService.Load().ToList();
                var dbUserProfileHierarchyLevels = _loadUserProfileHierarchyLevelListService.Load(true).ToList();

                var availableUserProfile = dbUserProfiles.Select(up =>
                {
                    int upLevel = dbUserProfileHierarchyLevels.FirstOrDefault(uphl => uphl.Id == up.UserProfileHierarchyLevelId)?.Level ?? 0;
                    return new EnableableBindableNameValueObject<string, Guid>(up.Name, up.Id, loggedUserProfileHierarchyLevel >= upLevel);
                }).ToList();

                Profiles = availableUserProfile.OrderBy(p => p.Name);

                var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

                // Sites are requested with loadActiveSitesOnly set to true. Unlike the async path,
                // this path applies no null filter to them.
                var activeSites = _loadSitesService.Load(loadActiveSitesOnly: true).Select(s => new BindableNameValueObject<string, Guid?>
                {
                    Name = s.Name,
                    Value = s.Id
                }).ToList();

                Sites = activeSites.OrderBy(s => s?.Name).ToList();

                Dictionary<Guid, IEnumerable<BindableNameValueObject<string, Guid?>>> siteFacilityLookupDictionary = [];
                List<Facility> loadedFacilities = _loadFacilitiesService.Load(false).ToList();
                IEnumerable<IGrouping<Guid?, Facility>> filteredFacilitiesBySite = loadedFacilities?.GroupBy(f => f?.SiteId);

                foreach (IGrouping<Guid?, Facility> grFac in filteredFacilitiesBySite)
                {
                    List<BindableNameValueObject<string, Guid?>> facilityListItems = [];
                    // This path skips null facilities inside a group before mapping them.
                    foreach (Facility facility in grFac)
                    {
                        if (facility != null)
                        {
                            facilityListItems.Add(new BindableNameValueObject<string, Guid?>(facility.Name, facility.Id));
                        }
                    }
                    // Groups without a site id are skipped here too.
                    if (grFac.Key.HasValue)
                    {
                        siteFacilityLookupDictionary.Add(grFac.Key.Value, facilityListItems);
                    }
                }

                _siteFacilityLookupDictionary = siteFacilityLookupDictionary;
                var users = _loadActiveUserListService.Load(false);
                // Builds rows the same way as InitializeAsync. The flag compares the logged-in
                // user's level with the level of the profile each user has assigned.
                var userItems = users.Select(u =>
                {
                    var dbProfile = dbUserProfiles.FirstOrDefault(p => p.Id == u.ProfileId);
                    int actuallyAssignedProfileHierachyLevel = dbUserProfileHierarchyLevels.FirstOrDefault(uphl => uphl.Id == dbProfile?.UserProfileHierarchyLevelId)?.Level ?? 0;
                    var selectedProfile = availableUserProfile.FirstOrDefault(p => p.Value == u.ProfileId);
                    var selectedSite = activeSites.FirstOrDefault(s => s.Value == u.SiteId);

                    var userItem = new UserListViewItemModel(_passwordComplexityValidationService,
                        userManagementMessageService, u, selectedProfile,
                        selectedSite, siteFacilityLookupDictionary, languages,
                        loggedUserProfileHierarchyLevel >= actuallyAssignedProfileHierachyLevel, statuses);

                    return userItem;
                });

                Data = userItems.ToList();
                RaisePropertyChanged(nameof(UsersLockedCount));
                // The base initialization runs after Data and the lookup lists are set.
                base.Initialize(parameter);
                RaisePropertyChanged(() => UserHasUnlockPermission);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Creates a new user item in the list.
        /// </summary>
        /// <param name="param">The SearchPanels item</param>
        protected override void AddItem(object param)
        {
            SearchString = null;
            SelectedFilterString = null;

            // May be null, in which case the new row gets no message provider.
            var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

            // Picks the entry whose id equals the configured default profile id. The result is
            // null before configuration loads or when nothing matches.
            var defaultProfile = Profiles.FirstOrDefault(u => u?.Value == _userManagementConfiguration?.DefaultUserProfileId);
            // Matches the system language code by ordinal comparison and falls back to the first
            // language. The result is null only when no languages exist.
            var selectedLanguage = Languages.FirstOrDefault(x => string.CompareOrdinal(x.Value, _commonSystemConfiguration?.SystemLanguage) == 0) ?? Languages.FirstOrDefault();

            // This constructor takes no stored user and a null site, shares the facility
            // dictionary and passes true for both flags. IsNew set to true makes SaveItemChanges
            // call AddUserAsync and makes DeleteItem skip the delete service.
            var newUserElement = new UserListViewItemModel(_passwordComplexityValidationService,
                userManagementMessageService, defaultProfile, null,
                _siteFacilityLookupDictionary, true, true)
            {
                Id = Guid.NewGuid(),
                Language = selectedLanguage,
                ActiveStatus = Statuses.FirstOrDefault(),
                IsNew = true
            };

            // Union returns a deferred sequence over the previous Data, with the new row last.
            // Equal items appear only once.
            Data = Data.Union(new[] { newUserElement });
            // Selecting the row makes it the target of SaveItemChanges, which works only on
            // SelectedItem.
            SelectedItem = newUserElement;
        }

        /// <summary>
        /// Saves the user element
        /// </summary>
        protected override async Task<bool> SaveItemChanges()
        {
            // Returns false without saving when nothing is selected or the selection is not a user
            // row.
            if (SelectedItem is UserListViewItemModel selectedUserElement)
            {
                _cancellationTokenSource = new CancellationTokenSource();
                var (success, messageId, changeDate) = await SaveUserChangesAsync(selectedUserElement, _cancellationTokenSource.Token);

                // On failure the message id is resolved through the user management provider, and
                // a null id becomes Guid.Empty through GetValueOrDefault. When the provider is
                // missing or returns null, the generic store failure text is shown.
                if (!success)
                {
                    var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

                    string errorMessage = userManagementMessageService?.GetMessageTextOrDefault(messageId.GetValueOrDefault()) ??
                                          StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                    MessageBoxService.Show(errorMessage, StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }

                // changeDate is the Modified value placed on the request, which was the row's
                // Modified or the current time before the call.
                selectedUserElement.Modified = changeDate!.Value;
                // After a successful save the password fields are cleared. Clearing IsNew sends
                // later saves to UpdateAsync and makes delete call the service.
                selectedUserElement.Password.Value = null;
                selectedUserElement.ConfirmPassword.Value = null;
                selectedUserElement.IsPasswordChangeRequired = false;
                selectedUserElement.IsNew = false;
                selectedUserElement.Commit();
                // WPF is asked to re-query the CanExecute state of commands now that the row has
                // changed.
                CommandManager.InvalidateRequerySuggested();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes a user from the list.
        /// </summary>
        /// <param name="item">The SearchPanels item</param>
        protected override async Task<bool> DeleteItem(UserListViewItemModel item)
        {
            // The focused row is read before Data changes, so it can be moved relative to the
            // deleted row.
            int currentFocusedRowHandle = FocusedRowHandle;
            _cancellationTokenSource = new CancellationTokenSource();
            // A new row that was never saved is removed from the list only, with no service call.
            if (!item.IsNew)
            {
                var (success, messageId) = await _deleteUserService.DeleteUserAsync(item.Id, _cancellationTokenSource.Token);

                if (!success)
                {
                    var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);
                    string errorMessage = userManagementMessageService?.GetMessageTextOrDefault(messageId.GetValueOrDefault()) ?? StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;
                    MessageBoxService.Show(errorMessage, StringResources.Settings_DeleteEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
            }

            // Except returns a deferred sequence without the item, and any equal duplicates are
            // also collapsed. Focus then moves up one row and stops at 0. For example, deleting at
            // row 3 focuses row 2, and deleting at row 0 stays at 0.
            Data = Data.Except(new[] { item });
            if (Data?.Any() == true)
            {
                FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);
            }
            return true;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Checks if the refresh is available
        /// </summary>
        protected virtual bool IsRefreshAvailable() => !IsWaiting && !IsLayoutCustomization;

        /// <summary>
        /// This is async void because it is a command action and a UI-thread callback. Every
        /// exception is caught inside, so none escape. It does nothing while the view model is not
        /// active.
        /// </summary>
        private async void Refresh()
        {
            if (!IsActive)
            {
                return;
            }

            // A new token source is made for each refresh and is the one Dispose will cancel.
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                await InitializeAsync(null, _cancellationTokenSource.Token);
                // Focus returns to the first row only after a successful reload.
                FocusedRowHandle = 0;
            }
            catch (OperationCanceledException)
            {
                // A cancelled refresh keeps the list as it was.
            }
            catch (Exception ex)
            {
                // A failed refresh keeps the list as it was and tells the user why.
                if (!_isDisposed)
                    MessageBoxService?.Show(ex.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Copies the row into a User. A missing id becomes Guid.Empty and a missing Modified
        /// becomes the current local time. Site, facility and language are read through nested
        /// Value properties, so any missing link gives null.
        /// </summary>
        private async Task<(bool success, Guid? messageId, DateTime? changeDate)> SaveUserChangesAsync(UserListViewItemModel selectedUserElement, CancellationToken cancellationToken)
        {
            var user = new QuareVel.UserManagement.Model.User
            {
                Id = selectedUserElement.Id?.Value ?? Guid.Empty,
                LoginId = selectedUserElement.LoginId,
                LoginName = selectedUserElement.LoginName,
                Surname = selectedUserElement.LastName,
                Forename = selectedUserElement.FirstName,
                Language = selectedUserElement.Language?.Value?.Value,
                Password = selectedUserElement.Password,
                Modified = selectedUserElement.Modified ?? DateTime.Now,
                SiteId = selectedUserElement.Site?.Value?.Value,
                FacilityId = selectedUserElement.DefaultFacility?.Value?.Value
            };

            // IsActive and ProfileId are set only when the row has a value. Otherwise they keep
            // the User defaults.
            if (selectedUserElement.ActiveStatus?.Value?.Value != null)
            {
                user.IsActive = selectedUserElement.ActiveStatus.Value.Value;
            }

            if (selectedUserElement.Profile?.Value?.Value != null)
            {
                user.ProfileId = selectedUserElement.Profile.Value.Value;
            }

            // New items are added with their password rules verified. Existing items are updated.
            var isSuccessfull = selectedUserElement.IsNew
                ? await _saveUserService.AddUserAsync(user, verifyPasswordRules: true, cancellationToken: cancellationToken)
                : await _saveUserService.UpdateAsync(user, cancellationToken: cancellationToken);
            // Returns the service's success flag and error id together with the Modified value
            // that was sent.
            return (isSuccessfull.Success, isSuccessfull.ErrorMessageId, user.Modified);
        }

        /// <summary>
        /// Checks if the user can be unlocked.
        /// </summary>
        private bool IsUnlockuserAvailable(UserListViewItemModel arg)
        {
            // The permission service is asked on every evaluation, and the row argument is not
            // used.
            return !IsWaiting && UserHasUnlockPermission && !IsLayoutCustomization;
        }

        /// <summary>
        /// This is async void as a command action. IsWaiting is raised inside the try so the
        /// finally always clears it. While it is set, refresh and unlock are unavailable and
        /// messaging events do not trigger a refresh.
        /// </summary>
        private async void UnlockUser(UserListViewItemModel user)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                IsWaiting = true;
                // When the base check reports that actions are suspended, the method returns
                // without calling the service and without a message box.
                if (!CheckSuspendAnyAction())
                {
                    var (success, returnedDateTime) = await _saveUserService.UnlockUserAsync(user.Id, cancellationToken: _cancellationTokenSource.Token);
                    // Success needs both the flag and a returned time. Only then is the row's
                    // Modified updated, its lock time cleared and its changes committed.
                    if (success && returnedDateTime.HasValue)
                    {
                        user.Modified = returnedDateTime.Value;
                        user.LockDateTime.Value = null;
                        user.Commit();
                        // Clearing the lock time changes the locked count, which is computed from
                        // Data.
                        RaisePropertyChanged(nameof(UsersLockedCount));
                        MessageBoxService.Show(QuareVel.ANNA.Modules.UserAndProfile.Resources.StringResources.User_UnlockUser_Success_MessageBox_Text,
                            QuareVel.ANNA.Modules.UserAndProfile.Resources.StringResources.User_UnlockUser_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        // Environment.NewLine is supplied as the format argument of the resource
                        // text.
                        MessageBoxService.Show(string.Format(QuareVel.ANNA.Modules.UserAndProfile.Resources.StringResources.User_UnlockUser_Unsuccess_MessageBox_Text, Environment.NewLine),
                            QuareVel.ANNA.Modules.UserAndProfile.Resources.StringResources.User_UnlockUser_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including cancellation, ends in this error box.
                MessageBoxService.Show(string.Format(QuareVel.ANNA.Modules.UserAndProfile.Resources.StringResources.User_UnlockUser_Error_MessageBox_Text, Environment.NewLine),
                    QuareVel.ANNA.Modules.UserAndProfile.Resources.StringResources.User_UnlockUser_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object sender, Messaging.Contracts.Services.MessagingContainerManagerEventArgs e)
        {
            // Events are ignored while logging off or while a load or unlock is running, so no
            // refresh overlaps them.
            if (IsReadyToLogoff || IsWaiting)
            {
                return;
            }

            // Refresh is posted to the UI thread because it sets bound properties. Refresh also
            // checks IsActive itself.
            QuareVel.UserInterface.Wpf.Common.WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
        }

        public void Dispose()
        {
            // A second Dispose returns at once.
            if (_isDisposed)
            {
                return;
            }

            PrepareLogoff();
            // Unsubscribing stops the messaging service from calling back and releases its
            // reference to this instance.
            _messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;
            // Only the most recent token source is cancelled and disposed. A pending operation
            // that uses it sees the cancellation.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();
            _isDisposed = true;
        }
        #endregion
    }
}
