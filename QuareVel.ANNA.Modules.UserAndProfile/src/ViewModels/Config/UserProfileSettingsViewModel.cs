/*
 * Presents the stored user-management configuration as one editable row in a list-based settings
 * screen and writes the edited row back. Initialize and InitializeAsync build the same state: they
 * load the configuration and fill choice lists for activation state, password rules, user
 * profiles, users and, when supported, patient data load options. Both assign these lists and Data
 * before running the base initialization, then select the first row. SaveItemChanges maps the
 * selected row back to a configuration, saves it, and shows a category-specific warning if saving
 * fails. Capability flags read once in the constructor decide whether patient data load options
 * are loaded and saved.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels.Settings;
using QuareVel.ANNA.Modules.UserAndProfile.Models.Config;
using QuareVel.ANNA.Modules.UserAndProfile.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.ApplicationManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.DataStore.Contracts.Model;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ProfileManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using CommonStringResources = QuareVel.ANNA.UserInterface.Resources.StringResources;

namespace QuareVel.ANNA.Modules.UserAndProfile.ViewModels.Config;

/// <summary>
/// Data holds exactly one UserProfileSettingsViewItemModel row. Its selectable properties point at
/// entries of the choice-list properties below, so those lists must be built before the row.
/// </summary>
public class UserProfileSettingsViewModel
    : ListViewModelBase<UserProfileSettingsViewItemModel>,
        IUserProfileSettingsViewModel
{
    #region Fields

    /// <summary>
    /// Supplies the entries of UserProfiles. A null result from Load or LoadAsync is tolerated and
    /// leaves UserProfiles null.
    /// </summary>
    private readonly ILoadProfileListService _loadUserProfilesService;

    /// <summary>
    /// Supplies Users, filtered to active users plus the currently configured auto-login user.
    /// </summary>
    private readonly ILoadUserListService _loadUsersService;

    private readonly ILoadConfigurationService<UserManagementConfiguration>
        _loadUserProfileManagementConfigurationService;

    private readonly ISaveConfigurationService<UserManagementConfiguration>
        _saveUserProfileManagementConfigurationService;

    private readonly IProvidePatientDataLoadOptionsService<DataLoadOption> _patientDataLoadOptionsProviderService;

    /// <summary>
    /// Searched by MessageCategoryId only when a save fails. An empty array simply falls back to
    /// the common failure text.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

    #endregion

    #region Properties

    #region "Overrides"

    /// <summary>
    /// Overrides the base permission id so that saving is tied to the user profile management
    /// configuration permission.
    /// </summary>
    protected override Guid? UserSavePermission => UserProfileManagementPermissions.ConfigureUserProfileManagement;

    #endregion

    /// <summary>
    /// Two entries built on initialization: enabled maps to true, disabled to false. Null until
    /// Initialize or InitializeAsync runs.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, bool>>? UserManagementActivationStates
    {
        get => GetProperty(() => UserManagementActivationStates);
        private set => SetProperty(() => UserManagementActivationStates, value);
    }

    /// <summary>
    /// Display name is the user's login name and the value is the user id. Inactive users appear
    /// only when they are the configured auto-login user.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, Guid?>>? Users
    {
        get => GetProperty(() => Users);
        private set => SetProperty(() => Users, value);
    }

    public IEnumerable<BindableNameValueObject<string, Guid?>>? UserProfiles
    {
        get => GetProperty(() => UserProfiles);
        private set => SetProperty(() => UserProfiles, value);
    }

    /// <summary>
    /// Ordered None, Simple, Complex. The first entry doubles as the fallback when the stored
    /// complexity matches none of them.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, PasswordComplexity>>? PasswordRules
    {
        get => GetProperty(() => PasswordRules);
        private set => SetProperty(() => PasswordRules, value);
    }

    /// <summary>
    /// Stays null when UseDefaultPatientDataLoadOptions is false, because the options provider is
    /// then never queried.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, DataLoadOption>>? DefaultPatientDataLoadOptions
    {
        get => GetProperty(() => DefaultPatientDataLoadOptions);
        private set => SetProperty(() => DefaultPatientDataLoadOptions, value);
    }

    /// <summary>
    /// Fixed in the constructor from SupportsPatientDataLoadOptions. It gates both loading and
    /// saving of the patient data load option fields.
    /// </summary>
    public bool UseDefaultPatientDataLoadOptions
    {
        get => GetProperty(() => UseDefaultPatientDataLoadOptions);
        private set => SetProperty(() => UseDefaultPatientDataLoadOptions, value);
    }

    /// <summary>
    /// Starts from SupportsPatientWorkingList, but unlike UseDefaultPatientDataLoadOptions it has a
    /// public setter.
    /// </summary>
    public bool SupportWorkingList
    {
        get => GetProperty(() => SupportWorkingList);
        set => SetProperty(() => SupportWorkingList, value);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// The base receives the logging, permission, system-information and layout services. Every
    /// dependency kept in a field here throws ArgumentNullException when null.
    /// </summary>
    public UserProfileSettingsViewModel(
        ILogFactoryService logFactoryService,
        ILoadProfileListService loadUserProfilesService,
        ILoadUserListService loadUsersService,
        ILoadConfigurationService<UserManagementConfiguration> loadUserProfileManagementConfigurationService,
        ISaveConfigurationService<UserManagementConfiguration> saveUserProfileManagementConfigurationService,
        IProvidePatientDataLoadOptionsService<DataLoadOption> patientDataLoadOptionsProviderService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IApplicationSystemInformationService applicationSystemInformationService,
        IProvideMessageIdInformationService[] messageInformationProviders,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService) : base(
        logFactoryService,
        verifyAccessPermissionService,
        applicationSystemInformationService,
        loadSystemConfigurationService,
        layoutConfigurationLoadService,
        layoutConfigurationSaveService)
    {
        // Checked explicitly because Get() is called on it below, after the base constructor has
        // already been handed it.
        if (applicationSystemInformationService is null)
        {
            throw new ArgumentNullException(nameof(applicationSystemInformationService));
        }

        _loadUserProfilesService = loadUserProfilesService ?? throw new ArgumentNullException(nameof(loadUserProfilesService));

        _loadUsersService = loadUsersService ?? throw new ArgumentNullException(nameof(loadUsersService));

        _loadUserProfileManagementConfigurationService = loadUserProfileManagementConfigurationService ??
                                                         throw new ArgumentNullException(
                                                             nameof(loadUserProfileManagementConfigurationService));

        _saveUserProfileManagementConfigurationService = saveUserProfileManagementConfigurationService ??
                                                         throw new ArgumentNullException(
                                                             nameof(saveUserProfileManagementConfigurationService));

        _patientDataLoadOptionsProviderService = patientDataLoadOptionsProviderService ?? throw new ArgumentNullException(nameof(patientDataLoadOptionsProviderService));

        _messageInformationProviders = messageInformationProviders ?? throw new ArgumentNullException(nameof(messageInformationProviders));
        
        // Capabilities are read once, so later changes to the system information are not reflected
        // in this instance.
        var capabilities = applicationSystemInformationService.Get().SystemConfigurationCapabilities;

        UseDefaultPatientDataLoadOptions = capabilities.SupportsPatientDataLoadOptions;

        SupportWorkingList = capabilities.SupportsPatientWorkingList;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Synchronous counterpart of InitializeAsync. IsWaiting stays true for the whole build and is
    /// reset in finally, but exceptions from any loader still propagate to the caller.
    /// </summary>
    public override void Initialize(object? parameter)
    {
        try
        {
            IsWaiting = true;

            // The Where filter and the IsUserManagementActive match use this result directly.
            // Other fields read it with ?. and fall back to defaults such as true for data
            // transfer and 900_000 ms for locking.
            var currentUserConfiguration = _loadUserProfileManagementConfigurationService.Load();

            var passwordRules = new List<BindableNameValueObject<string, PasswordComplexity>>();

            // Order matters: PasswordRule falls back to the first entry, the None rule, when no
            // stored value matches.
            passwordRules.AddRange(new[]
            {
                new BindableNameValueObject<string, PasswordComplexity>
                {
                    Name = StringResources.Config_PasswordRuleNone_ComboBox_Item,
                    Value = PasswordComplexity.None
                },
                new BindableNameValueObject<string, PasswordComplexity>
                {
                    Name = StringResources.Config_PasswordRuleSimple_ComboBox_Item,
                    Value = PasswordComplexity.Simple
                },
                new BindableNameValueObject<string, PasswordComplexity>
                {
                    Name = StringResources.Config_PasswordRuleComplex_ComboBox_Item,
                    Value = PasswordComplexity.Complex
                }
            });

            // The ?. lets a null profile list propagate. UserProfiles and DefaultUserProfile then
            // both end up null.
            var userProfiles = _loadUserProfilesService.Load()
                ?.Select(up => new BindableNameValueObject<string, Guid?>(up.Name, up.Id))
                .ToList();

            // The configured auto-login user is kept even when inactive, so the stored selection
            // can still be matched and shown in the row.
            var users = _loadUsersService.Load(true).Where(u => u.IsActive || u.Id == currentUserConfiguration.AutoLoginUserId)
                .Select(u => new BindableNameValueObject<string, Guid?>(u.LoginName, u.Id))
                .ToList();

            var isUserProfileManagementActiveChoices = new List<BindableNameValueObject<string, bool>>
            {
                new()
                {
                    Name = StringResources.Config_IsUserProfileManagementEnabled_ComboBox_Item, Value = true
                },
                new()
                {
                    Name = StringResources.Config_IsUserProfileManagementDisabled_ComboBox_Item, Value = false
                }
            };

            // Null unless the capability is on. DefaultPatientDataLoadOption then resolves to null
            // through the ?. below.
            List<BindableCheckListObject<DataLoadOption>>? defaultPatientDataLoadOptions = null;

            if (UseDefaultPatientDataLoadOptions)
            {
                defaultPatientDataLoadOptions = _patientDataLoadOptionsProviderService.GetOptions().Select(o => new BindableCheckListObject<DataLoadOption>(o.optionToDisplay, o.value)).ToList();
            }
            
            // Each stored value is matched against its choice list by value, so an unmatched id
            // yields a null selection. For LockingTime, 900_000 ms gives 15 minutes; the (int)
            // cast truncates, so 90_000 ms (1.5 min) shows as 1.
            var vmItem = new UserProfileSettingsViewItemModel
            {
                IsUserManagementActive = isUserProfileManagementActiveChoices.FirstOrDefault(x =>
                    x.Value == currentUserConfiguration.IsUserManagementActive),
                IsTransferData = currentUserConfiguration?.TransferUsersAndPermissionsToDevice ?? true,
                DefaultUserProfile =
                    userProfiles?.FirstOrDefault(up => up.Value == currentUserConfiguration?.DefaultUserProfileId),
                AutoLoginUser = users.FirstOrDefault(u => u.Value == currentUserConfiguration?.AutoLoginUserId),
                LockingTime = (int)TimeSpan
                    .FromMilliseconds(currentUserConfiguration?.UserAccountLockingTimeSpanMs ?? 900_000).TotalMinutes,
                PasswordRule = passwordRules.FirstOrDefault(pr => pr.Value == currentUserConfiguration?.PasswordComplexity) ?? passwordRules.FirstOrDefault(),
                DefaultPatientDataLoadOption = defaultPatientDataLoadOptions?.FirstOrDefault(lo => lo.Value == currentUserConfiguration?.DefaultPatientDataLoadOption),
                DefaultPatientDataLoadOptionIncludeWorklist = currentUserConfiguration?.DefaultPatientDataLoadOptionIncludeWorklist,
                IsNew = false
            };

            var vm = new List<UserProfileSettingsViewItemModel>
            {
                vmItem
            };
            
            // Choice lists and Data are all assigned before base.Initialize and before
            // SelectedItem is set.
            UserManagementActivationStates = isUserProfileManagementActiveChoices;

            PasswordRules = passwordRules;

            UserProfiles = userProfiles;

            Users = users;

            DefaultPatientDataLoadOptions = defaultPatientDataLoadOptions;

            Data = vm;

            base.Initialize(parameter);

            // Selects the single row so that SaveItemChanges, which works only on SelectedItem,
            // has something to save.
            SelectedItem = Data.FirstOrDefault();
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Returns false without any message when no row is selected. Otherwise it returns true only
    /// after the configuration was saved and the row committed.
    /// </summary>
    protected override Task<bool> SaveItemChanges()
    {
        var selectedViewItem = SelectedItem;
        if (selectedViewItem is not null)
        {
            (bool success, Guid? messageId) = (false, null);

            try
            {
                // Unset selections map to defaults: management active true, data transfer true,
                // PasswordComplexity default, and 15 minutes locking. Minutes convert back to
                // milliseconds, so 20 gives 1_200_000.
                var updatedConfiguration = new UserManagementConfiguration
                {
                    IsUserManagementActive = selectedViewItem.IsUserManagementActive?.Value?.Value ?? true,
                    TransferUsersAndPermissionsToDevice = selectedViewItem.IsTransferData?.Value ?? true,
                    DefaultUserProfileId = selectedViewItem.DefaultUserProfile?.Value?.Value,
                    AutoLoginUserId = selectedViewItem.AutoLoginUser?.Value?.Value,
                    PasswordComplexity = selectedViewItem.PasswordRule?.Value?.Value ?? default,
                    UserAccountLockingTimeSpanMs =
                        (int)TimeSpan.FromMinutes(selectedViewItem.LockingTime ?? 15).TotalMilliseconds
                };

                // When the capability is off, both patient data load fields keep whatever the new
                // UserManagementConfiguration initializes them to. When it is on, missing
                // selections default to AutoLoadAll and to including the worklist.
                if (UseDefaultPatientDataLoadOptions)
                {
                    updatedConfiguration.DefaultPatientDataLoadOption =
                        selectedViewItem.DefaultPatientDataLoadOption?.Value?.Value ?? DataLoadOption.AutoLoadAll;

                    updatedConfiguration.DefaultPatientDataLoadOptionIncludeWorklist =
                        selectedViewItem.DefaultPatientDataLoadOptionIncludeWorklist?.Value ?? true;
                }

                // Cleared before saving, so a configuration with management disabled is never
                // stored with a default profile or auto-login user.
                if (!updatedConfiguration.IsUserManagementActive)
                {
                    updatedConfiguration.DefaultUserProfileId = null;
                    updatedConfiguration.AutoLoginUserId = null;
                }

                _saveUserProfileManagementConfigurationService.Save(updatedConfiguration);

                // Reached only when Save did not throw. It clears the row's wrappers so the screen
                // matches what was stored.
                if (!updatedConfiguration.IsUserManagementActive)
                {
                    if (selectedViewItem.DefaultUserProfile != null)
                    {
                        selectedViewItem.DefaultUserProfile.Value = null;
                    }

                    if (selectedViewItem.AutoLoginUser is not null)
                    {
                        selectedViewItem.AutoLoginUser.Value = null;
                    }
                }

                // The catch order matters: DataStoreException must precede the general Exception
                // handler to get its own message id.
                success = true;
            }
            catch (DataStoreException)
            {
                (success, messageId) = (false, UserManagementMessageIds.DataStoreFailureSaveSystemConfiguration);
            }
            catch (Exception)
            {
                (success, messageId) = (false, UserManagementMessageIds.FailureSaveSystemConfiguration);
            }

            // messageId is always set on this path. The provider with the user-management category
            // supplies the text, and the common failure text is used if no provider matches or it
            // returns null.
            if (!success)
            {
                var messageSource =
                    _messageInformationProviders.FirstOrDefault(x =>
                        x.MessageCategoryId == UserManagementMessageIds.CategoryId);

                var messageText = messageSource?.GetMessageTextOrDefault(messageId.GetValueOrDefault(), null) ??
                                  CommonStringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(messageText,
                    CommonStringResources.Settings_SaveEntity_MessageBox_Caption,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                // The row is left uncommitted, so the user's edits remain for another attempt.
                return Task.FromResult(false);
            }

            selectedViewItem.IsNew = false;

            // Commit runs only after a successful save, so IsNew and the committed state never get
            // ahead of the store.
            selectedViewItem.Commit();

            // Asks WPF to re-evaluate command CanExecute states, such as save, now that the row
            // has been committed.
            CommandManager.InvalidateRequerySuggested();

            return Task.FromResult(true);
        }

        return Task.FromResult(false);
    }

    /// <summary>
    /// Builds the same state as Initialize, but awaits the profile and user loads with the token.
    /// The configuration load and the patient data load options stay synchronous. If cancelled, the
    /// exception propagates after finally resets IsWaiting, and no properties have been assigned
    /// yet.
    /// </summary>
    public override async Task InitializeAsync(object? parameter, CancellationToken cancellationToken)
    {
        try
        {
            IsWaiting = true;

            var currentUserConfiguration = _loadUserProfileManagementConfigurationService.Load();

            var passwordRules = new List<BindableNameValueObject<string, PasswordComplexity>>();

            passwordRules.AddRange(new[]
            {
                new BindableNameValueObject<string, PasswordComplexity>
                {
                    Name = StringResources.Config_PasswordRuleNone_ComboBox_Item,
                    Value = PasswordComplexity.None
                },
                new BindableNameValueObject<string, PasswordComplexity>
                {
                    Name = StringResources.Config_PasswordRuleSimple_ComboBox_Item,
                    Value = PasswordComplexity.Simple
                },
                new BindableNameValueObject<string, PasswordComplexity>
                {
                    Name = StringResources.Config_PasswordRuleComplex_ComboBox_Item,
                    Value = PasswordComplexity.Complex
                }
            });

            // A null result is tolerated through the ?. below, as in Initialize.
            var profiles = await _loadUserProfilesService.LoadAsync(cancellationToken);

            var userProfiles = profiles?
                .Select(up => new BindableNameValueObject<string, Guid?>(up.Name, up.Id))
                .ToList();

            // Cancellation here happens before any bindable property is changed, leaving the
            // previous lists and Data intact.
            var loadedUsers = await _loadUsersService.LoadAsync(true, cancellationToken);

            var users = loadedUsers.Where(u => u.IsActive || u.Id == currentUserConfiguration.AutoLoginUserId)
                .Select(u => new BindableNameValueObject<string, Guid?>(u.LoginName, u.Id))
                .ToList();

            var isUserProfileManagementActiveChoices = new List<BindableNameValueObject<string, bool>>
            {
                new()
                {
                    Name = StringResources.Config_IsUserProfileManagementEnabled_ComboBox_Item, Value = true
                },
                new()
                {
                    Name = StringResources.Config_IsUserProfileManagementDisabled_ComboBox_Item, Value = false
                }
            };
            
            List<BindableCheckListObject<DataLoadOption>>? defaultPatientDataLoadOptions = null;

            if (UseDefaultPatientDataLoadOptions)
            {
                defaultPatientDataLoadOptions = _patientDataLoadOptionsProviderService.GetOptions().Select(o => new BindableCheckListObject<DataLoadOption>(o.optionToDisplay, o.value)).ToList();
            }

            // Same matching and defaults as in Initialize: unmatched ids give null selections, and
            // the locking time is truncated to whole minutes.
            var vmItem = new UserProfileSettingsViewItemModel
            {
                IsUserManagementActive = isUserProfileManagementActiveChoices.FirstOrDefault(x =>
                    x.Value == currentUserConfiguration.IsUserManagementActive),
                IsTransferData = currentUserConfiguration?.TransferUsersAndPermissionsToDevice ?? true,
                DefaultUserProfile =
                    userProfiles?.FirstOrDefault(up => up.Value == currentUserConfiguration?.DefaultUserProfileId),
                AutoLoginUser = users.FirstOrDefault(u => u.Value == currentUserConfiguration?.AutoLoginUserId),
                LockingTime = (int)TimeSpan
                    .FromMilliseconds(currentUserConfiguration?.UserAccountLockingTimeSpanMs ?? 900_000)
                    .TotalMinutes,
                PasswordRule = passwordRules.FirstOrDefault(pr =>
                                   pr.Value == currentUserConfiguration?.PasswordComplexity) ??
                               passwordRules.FirstOrDefault(),
                DefaultPatientDataLoadOption = defaultPatientDataLoadOptions?.FirstOrDefault(lo => lo.Value == currentUserConfiguration?.DefaultPatientDataLoadOption),
                DefaultPatientDataLoadOptionIncludeWorklist =
                    currentUserConfiguration?.DefaultPatientDataLoadOptionIncludeWorklist,
                IsNew = false
            };

            var vm = new List<UserProfileSettingsViewItemModel> { vmItem };
            
            UserManagementActivationStates = isUserProfileManagementActiveChoices;

            PasswordRules = passwordRules;

            UserProfiles = userProfiles;

            Users = users;

            DefaultPatientDataLoadOptions = defaultPatientDataLoadOptions;

            Data = vm;

            // Awaited before SelectedItem is set, matching the order in Initialize.
            await base.InitializeAsync(parameter, cancellationToken);

            SelectedItem = Data.FirstOrDefault();
        }
        finally
        {
            IsWaiting = false;
        }
    }

    #endregion
}
