/*
 * Shows the user profiles as an editable list, each row carrying one checkbox per access
 * permission, and saves or deletes profiles through the profile services. Initialization, in
 * either its synchronous or asynchronous form, loads the hierarchy levels and builds
 * BasePermissionList, an unchecked template of every permission for the application branding. It
 * then loads the profiles and gives each one its own copy of that template, ticked from the
 * profile's stored permission associations. Add, save and delete override the list base class: a
 * new row is only local until saved, and saving chooses add or update by the row's IsNew flag. A
 * messaging event and RefreshCommand both re-run InitializeAsync on the UI thread, and Dispose
 * unsubscribes and cancels the latest operation through the shared _cancellationTokenSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels;
using QuareVel.ANNA.Modules.UserAndProfile.Models.Profile;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ProfileManagement.Contracts.Services.ProfileAccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.UserManagement.Contracts.Services;


namespace QuareVel.ANNA.Modules.UserAndProfile.ViewModels.Profile
{
    public class ProfileListViewModel : ListViewModelBase<ProfileListViewItemModel>, IProfileListViewModel, IDisposable
    {
        private readonly ILoadProfileListService _loadProfileListService;
        private readonly ILoadUserProfileHierarchyLevelListService _loadUserProfileHierarchyLevelListService;
        private readonly ISaveProfileService _saveProfileService;
        private readonly IDeleteProfileService _deleteProfileService;
        private readonly ILoadProfileAccessPermissionAssociationListService _loadProfileAccessPermissionAssociationListService;

        private readonly IProvideProfilePermissionCategoriesService<ApplicationBranding> _provideProfilePermissionCategoriesService;

        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;
        private readonly IMessagingContainerManagerService _messagingContainerManagerService;

        /// <summary>
        /// Turns a failed save's or delete's message id into text; only the provider whose
        /// MessageCategoryId equals ProfileManagementMessageIds.CategoryId is used.
        /// </summary>
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

        /// <summary>
        /// Replaced by every save, delete and refresh without cancelling the previous one, so
        /// Dispose can cancel only the most recent operation.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Makes Dispose run once and stops Refresh from showing an error box after disposal.
        /// </summary>
        private bool _isDisposed;
        private ICommand _refreshCommand;

        /// <summary>
        /// Saving and adding are both tied to AddAndEditProfiles, while deleting uses the separate
        /// DeleteProfiles permission.
        /// </summary>
        protected override Guid? UserSavePermission
        {
            get { return UserProfileManagementPermissions.AddAndEditProfiles; }
        }

        protected override Guid? UserAddPermission
        {
            get { return UserProfileManagementPermissions.AddAndEditProfiles; }
        }

        protected override Guid? UserDeletePermission
        {
            get { return UserProfileManagementPermissions.DeleteProfiles; }
        }

        /// <summary>
        /// Taken from SupportsHierarchicalUserProfile during initialization and handed to every row
        /// model, including rows created by AddItem.
        /// </summary>
        public bool AnyUserProfileHierarchyLevels { get; set; }

        /// <summary>
        /// Template holding every permission of every category, all unchecked, and never shown
        /// itself; it is null until an initialization has run, and AddItem and both permission
        /// loaders copy from it.
        /// </summary>
        private List<ProfileListViewPermission> BasePermissionList { get; set; }

        public IEnumerable<BindableNameValueObject<string, Guid>> UserProfileHierarchyLevels
        {
            get { return GetProperty(() => UserProfileHierarchyLevels); }
            // Raises PropertyChanged explicitly after SetProperty stores the value.
            private set
            {
                SetProperty(() => UserProfileHierarchyLevels, value);
                RaisePropertyChanged(nameof(UserProfileHierarchyLevels));
            }
        }

        /// <summary> Contains a command to refresh the required resource. </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new DelegateCommand(Refresh, IsRefreshAvailable));

        /// <summary>
        /// Checks only the dependencies this class stores; the logging, access-verification and
        /// configuration services go straight to the base constructor.
        /// </summary>
        public ProfileListViewModel(
            ILogFactoryService logFactoryService,
            ILoadProfileListService loadProfileListService,
            ILoadUserProfileHierarchyLevelListService loadUserProfileHierarchyLevelListService,
            ISaveProfileService saveProfileService,
            IDeleteProfileService deleteProfileService,
            ILoadProfileAccessPermissionAssociationListService loadProfileAccessPermissionAssociationListService,
            IProvideProfilePermissionCategoriesService<ApplicationBranding> provideProfilePermissionCategoriesService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IUserManagementSystemInformationService userManagementSystemInformationService,
            IVerifyAccessPermissionService verifyAccessPermissionService,
            IMessagingContainerManagerService messagingContainerManagerService,
            IProvideMessageIdInformationService[] messageInformationProviders,
            ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
            ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
            ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
        {
            if (loadProfileListService == null)
                throw new ArgumentNullException("loadProfileListService");

            if (loadUserProfileHierarchyLevelListService == null)
                throw new ArgumentNullException(nameof(loadUserProfileHierarchyLevelListService));

            if (saveProfileService == null)
                throw new ArgumentNullException(nameof(saveProfileService));

            if (deleteProfileService == null)
                throw new ArgumentNullException(nameof(deleteProfileService));

            if (loadProfileAccessPermissionAssociationListService == null)
                throw new ArgumentNullException(nameof(loadProfileAccessPermissionAssociationListService));

            if (provideProfilePermissionCategoriesService == null)
                throw new ArgumentNullException(nameof(provideProfilePermissionCategoriesService));

            if (applicationSystemInformationService == null)
                throw new ArgumentNullException(nameof(applicationSystemInformationService));

            if (userManagementSystemInformationService == null)
                throw new ArgumentNullException(nameof(userManagementSystemInformationService));

            if (messagingContainerManagerService == null)
                throw new ArgumentNullException(nameof(messagingContainerManagerService));

            if (messageInformationProviders == null)
                throw new ArgumentNullException(nameof(messageInformationProviders));


            _loadProfileListService = loadProfileListService;
            _loadUserProfileHierarchyLevelListService = loadUserProfileHierarchyLevelListService;
            _saveProfileService = saveProfileService;
            _deleteProfileService = deleteProfileService;
            _loadProfileAccessPermissionAssociationListService = loadProfileAccessPermissionAssociationListService;
            _provideProfilePermissionCategoriesService = provideProfilePermissionCategoriesService;
            _applicationSystemInformationService = applicationSystemInformationService;
            _userManagementSystemInformationService = userManagementSystemInformationService;
            _messagingContainerManagerService = messagingContainerManagerService;
            _messageInformationProviders = messageInformationProviders;

            // The service holds a reference to this handler and so to the view model until Dispose
            // removes it.
            _messagingContainerManagerService.MessageSourceSummarySet += MessagingContainerManagerServiceOnMessageSourceSummarySet;
        }

        #region ListViewModelBase

        /// <summary>
        /// Steps in order: hierarchy levels, the permission template, then the profiles, then each
        /// profile's associations, and finally the base initialization; the template must exist
        /// before any profile's permissions are built.
        /// </summary>
        public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            try
            {
                // While IsWaiting is true, RefreshCommand is disabled and messaging events are
                // ignored; the finally block clears it even on cancellation or error.
                IsWaiting = true;


                // A user without a hierarchy level is treated as having the default value.
                var loggedUserProfileHierarchyLevel = _userManagementSystemInformationService.AuthenticationUserInformation.UserProfileHierarchyLevel.GetValueOrDefault();
                var dbUserProfileHierarchyLevels = (await _loadUserProfileHierarchyLevelListService.LoadAsync(true, cancellationToken)).ToList();
                // Levels are listed highest first, and only those at or below the user's own level
                // are enabled; with levels 1, 3 and 5 and a user at 3, the list reads "X [5]"
                // (disabled), "Y [3]", "Z [1]".
                UserProfileHierarchyLevels = dbUserProfileHierarchyLevels.OrderByDescending(uphl => uphl.Level).Select(uphl => new EnableableBindableNameValueObject<string, Guid>($"{uphl.Name} [{uphl.Level}]", uphl.Id, loggedUserProfileHierarchyLevel >= uphl.Level)).ToList();

                var applicationInformation = _applicationSystemInformationService.Get();
                var applicationBranding = applicationInformation.ApplicationBranding;
                var profilePermissionCategories = _provideProfilePermissionCategoriesService.GetPermissionCategories(applicationBranding);

                AnyUserProfileHierarchyLevels = applicationInformation.SystemConfigurationCapabilities.SupportsHierarchicalUserProfile;

                // Flattens the categories into one entry per permission, each carrying its
                // category's name and Id; a category with three permissions yields three unchecked
                // entries.
                BasePermissionList = profilePermissionCategories
                    .SelectMany(ppc => ppc.Permissions.Select(pc => new { Category = ppc, Permission = pc }))
                    .Select(item => new ProfileListViewPermission(item.Category.Name)
                    {
                        Name = item.Permission.Name,
                        Value = item.Permission.Id,
                        ComponentId = item.Category.Id,
                        IsChecked = (StateDataType<bool>)false
                    }).ToList();

                var loadedProfiles = await _loadProfileListService.LoadAsync(cancellationToken);
                var uiProfiles = loadedProfiles.Select(p =>
                    {
                        // A profile with no level id, or an id not among the loaded levels, counts
                        // as level 0; a user at level 3 can therefore edit it but not a level-5
                        // profile.
                        var profileHierarchyLevel = dbUserProfileHierarchyLevels
                            .FirstOrDefault(uphl => uphl.Id == p.UserProfileHierarchyLevelId)?.Level ?? 0;
                        return new ProfileListViewItemModel(p, loggedUserProfileHierarchyLevel >= profileHierarchyLevel, AnyUserProfileHierarchyLevels);
                    })
                    .ToList();

                // Association lists are loaded one profile at a time, each awaited before the
                // next, so N profiles cost N sequential service calls.
                foreach (var profilePermission in uiProfiles)
                    profilePermission.Permissions =
                        await LoadPermissionAssociationListForDisplayAsync(profilePermission.Id, cancellationToken);

                // Data is replaced only after every row has its permissions, so the list never
                // shows rows without checkboxes.
                Data = uiProfiles;

                await base.InitializeAsync(parameter, cancellationToken);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Blocking twin of InitializeAsync using the synchronous Load calls; both must be changed
        /// together to keep the same rules.
        /// </summary>
        public override void Initialize(object parameter)
        {
            try
            {
                IsWaiting = true;

                var loggedUserProfileHierarchyLevel = _userManagementSystemInformationService.AuthenticationUserInformation.UserProfileHierarchyLevel.GetValueOrDefault();

                var dbUserProfileHierarchyLevels = _loadUserProfileHierarchyLevelListService.Load(true).ToList();
                UserProfileHierarchyLevels = dbUserProfileHierarchyLevels.OrderByDescending(uphl => uphl.Level).Select(uphl => new EnableableBindableNameValueObject<string, Guid>($"{uphl.Name} [{uphl.Level}]", uphl.Id, loggedUserProfileHierarchyLevel >= uphl.Level)).ToList();

                var applicationInformation = _applicationSystemInformationService.Get();
                var applicationBranding = applicationInformation.ApplicationBranding;
                var profilePermissionCategories = _provideProfilePermissionCategoriesService.GetPermissionCategories(applicationBranding);

                AnyUserProfileHierarchyLevels = applicationInformation.SystemConfigurationCapabilities.SupportsHierarchicalUserProfile;

                BasePermissionList = profilePermissionCategories
                    .SelectMany(ppc => ppc.Permissions.Select(pc => new { Category = ppc, Permission = pc }))
                    .Select(item => new ProfileListViewPermission(item.Category.Name)
                    {
                        Name = item.Permission.Name,
                        Value = item.Permission.Id,
                        ComponentId = item.Category.Id,
                        IsChecked = (StateDataType<bool>)false
                    }).ToList();

                var profiles = _loadProfileListService.Load();
                var uiProfiles = profiles.Select(p =>
                    {
                        var profileHierarchyLevel = dbUserProfileHierarchyLevels
                            .FirstOrDefault(uphl => uphl.Id == p.UserProfileHierarchyLevelId)?.Level ?? 0;
                        return new ProfileListViewItemModel(p, loggedUserProfileHierarchyLevel >= profileHierarchyLevel, AnyUserProfileHierarchyLevels);
                    }).ToList();

                foreach (var profilePermission in uiProfiles)
                    profilePermission.Permissions =
                        LoadPermissionAssociationListForDisplay(profilePermission.Id);

                Data = uiProfiles;

                base.Initialize(parameter);
            }
            finally
            {
                IsWaiting = false;
            }
        }

        protected override void AddItem(object param)
        {
            // Suchkriterium zurücksetzen
            SearchString = null;
            SelectedFilterString = null;

            // The id is generated locally, and IsNew routes the first save to AddProfileAsync
            // instead of UpdateProfileAsync.
            var newProfileGuid = Guid.NewGuid();

            // A new profile has no hierarchy level and is always editable, since true is passed
            // for the level check.
            var newPermission = new ProfileListViewItemModel(
                new ProfileManagement.Model.UserProfile
                {
                    Id = newProfileGuid,
                    Name = string.Empty,
                    Description = string.Empty,
                    UserProfileHierarchyLevelId = null,
                }, true, AnyUserProfileHierarchyLevels)
            { IsNew = true };

            // Each row gets its own entries built from the template, so ticking a box on the new
            // row does not touch BasePermissionList or other rows.
            newPermission.Permissions = BasePermissionList.Select(p =>
                new ProfileListViewPermission(p)).ToList();

            var newWorkstation = newPermission;

            // Union appends the new row at the end and yields a new sequence, which is then
            // assigned back to Data and selected.
            var uiData = Data.Union(new[] { newWorkstation });

            Data = uiData;
            this.SelectedItem = newWorkstation;
        }

        /// <summary>
        /// Saves only the selected row; it returns false when nothing is selected or the service
        /// reports failure, leaving the row's IsNew and uncommitted state untouched.
        /// </summary>
        protected override async Task<bool> SaveItemChanges()
        {
            var selectedProfileElement = SelectedItem;

            if (selectedProfileElement is null)
                return false;

            _cancellationTokenSource = new CancellationTokenSource();

            var (operationSuccess, messageId, modified) = await SaveProfileChangesAsync(selectedProfileElement, _cancellationTokenSource.Token);

            if (!operationSuccess)
            {
                var messageInfoProvider = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == ProfileManagementMessageIds.CategoryId);
                // Falls back in two steps: a null message id becomes Guid.Empty, and a missing
                // provider or null text gives the generic store-failure text.
                var messageString = messageInfoProvider?.GetMessageTextOrDefault(messageId ?? Guid.Empty) ?? UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(messageString,
                    UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption,
                    MessageBoxButton.OK, MessageBoxImage.Warning);

                return false;
            }

            // Modified is never null here because SaveProfileChangesAsync returns the profile's
            // Modified value, which it fills with the row's value or the current time.
            selectedProfileElement.Modified = modified!.Value;

            selectedProfileElement.IsNew = false;
            // IsNew is cleared before Commit, so a later save of this row goes through
            // UpdateProfileAsync.
            selectedProfileElement.Commit();
            // Makes WPF re-query CanExecute on its commands, so buttons reflect the committed
            // state.
            CommandManager.InvalidateRequerySuggested();

            return true;
        }

        /// <summary>
        /// Rows never saved (IsNew) are only removed from Data; stored profiles are deleted through
        /// the service first and stay in the list if that fails.
        /// </summary>
        protected override async Task<bool> DeleteItem(ProfileListViewItemModel item)
        {
            // Captured before removal so focus can move to the previous row: deleting row 4
            // focuses row 3, and deleting row 0 keeps row 0.
            var currentFocusedRowHandle = FocusedRowHandle;
            _cancellationTokenSource = new CancellationTokenSource();

            if (!item.IsNew)
            {
                var (operationSuccess, messageId) = await _deleteProfileService.DeleteProfileAsync(item.Id!.Value, _cancellationTokenSource.Token);

                if (!operationSuccess)
                {
                    var messageInfoProvider = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == ProfileManagementMessageIds.CategoryId);
                    var messageString = messageInfoProvider?.GetMessageTextOrDefault(messageId ?? Guid.Empty) ?? UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                    MessageBoxService.Show(messageString,
                        UserInterface.Resources.StringResources.Settings_DeleteEntity_MessageBox_Caption,
                        MessageBoxButton.OK, MessageBoxImage.Warning);

                    return false;
                }
            }

            Data = Data.Except(new[] { item });

            // Focus is set only when rows remain; an emptied list leaves FocusedRowHandle
            // unchanged.
            if (Data?.Any() == true)
                this.FocusedRowHandle = Math.Max(currentFocusedRowHandle - 1, 0);

            return true;
        }

        #endregion ListViewModelBase

        /// <summary>
        /// The refresh command is disabled while loading and during layout customization.
        /// </summary>
        protected virtual bool IsRefreshAvailable()
        {
            if (IsWaiting)
                return false;

            return !IsLayoutCustomization;
        }

        /// <summary>
        /// Serves as both the command action and the messaging callback; being async void, it
        /// handles every exception itself because none can reach a caller.
        /// </summary>
        private async void Refresh()
        {
            if (!IsActive)
            {
                return;
            }

            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                // Re-runs the full initialization, reloading levels, the template, profiles and
                // associations, so unsaved edits in the list are replaced.
                await InitializeAsync(null, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // A cancelled reload, for example one cancelled by Dispose, ends silently and
                // leaves focus unchanged.
                return;
            }
            catch (Exception ex)
            {
                if (!_isDisposed)
                    MessageBoxService?.Show(ex.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }

            // The first row is focused only after a successful reload.
            FocusedRowHandle = 0;
        }

        /// <summary>
        /// Skips events while logoff is being prepared or a load is running; otherwise it queues
        /// Refresh on the UI thread instead of running it on the raising thread.
        /// </summary>
        private void MessagingContainerManagerServiceOnMessageSourceSummarySet(object sender, MessagingContainerManagerEventArgs e)
        {
            if (IsReadyToLogoff)
                return;

            if (IsWaiting)
                return;

            WpfThreadHelper.BeginInvokeOnUiThread(Refresh);
        }

        /// <summary>
        /// Maps the row back to a UserProfile: a missing id becomes Guid.Empty and a missing
        /// Modified becomes the local current time.
        /// </summary>
        private async Task<(bool OperationSuccess, Guid? MessageId, DateTime? Modified)> SaveProfileChangesAsync(ProfileListViewItemModel selectedProfileElement, CancellationToken cancellationToken)
        {
            var profile = new ProfileManagement.Model.UserProfile
            {
                Id = selectedProfileElement.Id?.Value ?? Guid.Empty,
                Name = selectedProfileElement.Name,
                Description = selectedProfileElement.Description,
                UserProfileHierarchyLevelId = selectedProfileElement.UserProfileHierarchyLevelId,
                Modified = selectedProfileElement.Modified ?? DateTime.Now
            };

            // One association per permission row, checked or not, each with its flag; the sequence
            // is lazy and is built when the save service enumerates it.
            var profilePermissions = selectedProfileElement.Permissions.Value.Select(plvp =>
                new ProfileAccessPermissionAssociation
                {
                    ProfileId = selectedProfileElement.Id,
                    AccessPermissionId = plvp.Value,
                    AccessPermissionFlag = (bool)plvp.IsChecked
                });

            (bool OperationSuccess, Guid? MessageId) result;
            if (selectedProfileElement.IsNew)
                result = await _saveProfileService.AddProfileAsync(profile, profilePermissions, cancellationToken);
            else
                result = await _saveProfileService.UpdateProfileAsync(profile, profilePermissions, cancellationToken);

            // Modified is read from the profile object after the save call returns, not from the
            // row.
            return (result.OperationSuccess, result.MessageId, profile.Modified);
        }

        /// <summary>
        /// Copies the template and ticks each permission whose matching association has a true
        /// flag; permissions with no association stay unchecked, duplicate associations use the
        /// first match, and associations absent from the template are ignored.
        /// </summary>
        private async Task<List<ProfileListViewPermission>> LoadPermissionAssociationListForDisplayAsync(Guid profileId, CancellationToken cancellationToken)
        {
            var clonedPermissions =
                BasePermissionList.Select(p => new ProfileListViewPermission(p))
                    .ToList();

            var permissionAssociations = (await _loadProfileAccessPermissionAssociationListService.LoadAsync(profileId, cancellationToken)).ToList();

            foreach (var clonedPermission in clonedPermissions)
            {
                var item = permissionAssociations.FirstOrDefault(d => d.AccessPermissionId == clonedPermission.Value);
                clonedPermission.IsChecked = item?.AccessPermissionFlag ?? false;
            }

            return clonedPermissions;
        }

        /// <summary>
        /// Synchronous twin of LoadPermissionAssociationListForDisplayAsync with the same ticking
        /// rules.
        /// </summary>
        private List<ProfileListViewPermission> LoadPermissionAssociationListForDisplay(Guid profileId)
        {
            var clonedPermissions =
                BasePermissionList.Select(p => new ProfileListViewPermission(p))
                    .ToList();

            var permissionAssociations = _loadProfileAccessPermissionAssociationListService.Load(profileId).ToList();

            foreach (var clonedPermission in clonedPermissions)
            {
                var item = permissionAssociations.FirstOrDefault(d => d.AccessPermissionId == clonedPermission.Value);
                clonedPermission.IsChecked = item?.AccessPermissionFlag ?? false;
            }

            return clonedPermissions;
        }

        /// <summary>
        /// Runs once: it prepares logoff, detaches the messaging handler so no further refreshes
        /// are queued, then cancels and disposes the latest token source.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
                return;

            this.PrepareLogoff();
            _messagingContainerManagerService.MessageSourceSummarySet -= MessagingContainerManagerServiceOnMessageSourceSummarySet;
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource?.Dispose();

            _isDisposed = true;
        }
    }
}
