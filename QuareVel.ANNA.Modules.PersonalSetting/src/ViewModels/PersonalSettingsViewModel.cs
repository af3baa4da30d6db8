/*
 * Loads the signed-in user's record and shows it as one editable personal-settings item, then
 * writes the edits back through the user save service. Initialize and InitializeAsync run the same
 * steps, one blocking and one awaited. Each loads the user, builds the personal settings from the
 * stored blob or from configured defaults, fills the language, load-option and facility choices,
 * and publishes the item as Data. The loaded user is kept in _user. On save, SaveItemChanges has
 * SaveUserChangesAsync copy the edits into that same object and send it to the update service, so
 * an initialize call must run before any save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.PersonalSetting.ViewModel;
using QuareVel.ANNA.Modules.PersonalSetting.Models;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.FacilityManagement.Contracts.Services;
using QuareVel.Infrastructure;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Serialization.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services.Authentication.Passwords;
using QuareVel.UserManagement.Model;

namespace QuareVel.ANNA.Modules.PersonalSetting.ViewModels;

/// <summary>
/// Always holds exactly one item, built by the initialize methods and selected right after the base
/// initialization runs.
/// </summary>
internal class PersonalSettingsViewModel : ListViewModelBase<PersonalSettingsViewItemModel>, IPersonalSettingsViewModel
{
    private readonly IUserManagementSystemInformationService _userManagementSystemInformationService;
    private readonly ILoadUserListService _loadActiveUserListService;
    private readonly ISaveUserService _saveUserService;
    private readonly ILoadFacilityListService _loadFacilitiesService;
    private readonly IValidatePasswordComplexityService _passwordComplexityValidationService;
    /// <summary>
    /// Each time a user-management message is needed, the first provider whose category matches the
    /// user-management category is picked from this array; no match gives null.
    /// </summary>
    private readonly IProvideMessageIdInformationService[] _messageInformationProviders;
    private readonly IEntityDeserializationProviderService<string> _deserializationProviderService;
    private readonly IEntitySerializationProviderService<string> _serializationProviderService;
    private readonly IProvidePatientDataLoadOptionsService<DataLoadOption> _patientDataLoadOptionsProviderService;
    private readonly ILoadConfigurationService<UserManagementConfiguration> _loadUserProfileManagementConfigurationService;
    /// <summary>
    /// The authenticated user's record, set by Initialize or InitializeAsync and left null when the
    /// lookup finds nothing; saving changes this same object in place and passes it to the update
    /// service.
    /// </summary>
    private User? _user;
    /// <summary>
    /// Replaced with a new instance on every save, and its token is passed to the update call.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;

    /// <summary>
    /// Returns null, so this view model gives the base class no permission id for saving.
    /// </summary>
    protected override Guid? UserSavePermission => null;

    /// <summary>
    /// Built once in the constructor; initialization finds the user's language by comparing the
    /// user's Language code with each entry's Value.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, string>> Languages
    {
        get => GetProperty(() => Languages);
        private set => SetProperty(() => Languages, value);
    }

    /// <summary>
    /// Stays null unless UsePatientDataLoadOptions is true, because the list is built only in that
    /// case.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, DataLoadOption>>? PatientDataLoadOptions
    {
        get => GetProperty(() => PatientDataLoadOptions);
        private set => SetProperty(() => PatientDataLoadOptions, value);
    }

    /// <summary>
    /// Set once in the constructor from the system capabilities. It decides whether load options
    /// are built on load and whether the settings blob is rewritten on save.
    /// </summary>
    public bool UsePatientDataLoadOptions
    {
        get => GetProperty(() => UsePatientDataLoadOptions);
        private set => SetProperty(() => UsePatientDataLoadOptions, value);
    }

    public bool SupportWorkingList
    {
        get => GetProperty(() => SupportWorkingList);
        set => SetProperty(() => SupportWorkingList, value);
    }

    /// <summary>
    /// Holds only the facilities of the user's site, each named by facility name with its id as the
    /// value.
    /// </summary>
    public IEnumerable<BindableNameValueObject<string, Guid?>>? FacilityList
    {
        get => GetProperty(() => FacilityList);
        set
        {
            SetProperty(() => FacilityList, value);
            RaisePropertyChanged("FacilityList");
        }
    }

    public PersonalSettingsViewModel(
        ILogFactoryService logFactoryService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IUserManagementSystemInformationService userManagementSystemInformationService,
        IProvideApplicationLanguageListService applicationLanguageListService,
        ILoadUserListService loadActiveUserListService,
        ISaveUserService saveUserService,
        ILoadFacilityListService loadFacilitiesService,
        IValidatePasswordComplexityService passwordComplexityValidationService,
        IApplicationSystemInformationService applicationSystemInformationService,
        IProvideMessageIdInformationService[] messageInformationProviders,
        IEntitySerializationProviderService<string> serializationProviderService,
        IEntityDeserializationProviderService<string> deserializationProviderService,
        IProvidePatientDataLoadOptionsService<DataLoadOption> patientDataLoadOptionsProviderService,
        ILoadConfigurationService<UserManagementConfiguration> loadUserProfileManagementConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService)
        : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService,
            loadSystemConfigurationService, layoutConfigurationLoadService, layoutConfigurationSaveService)
    {
        // Checked but not stored, because the language list is read only here in the constructor.
        _ = applicationLanguageListService ?? throw new ArgumentNullException(nameof(applicationLanguageListService));
        _userManagementSystemInformationService = userManagementSystemInformationService ??
                                                  throw new ArgumentNullException(nameof(userManagementSystemInformationService));
        _loadActiveUserListService = loadActiveUserListService ?? throw new ArgumentNullException(nameof(loadActiveUserListService));
        _saveUserService = saveUserService ?? throw new ArgumentNullException(nameof(saveUserService));
        _loadFacilitiesService = loadFacilitiesService ?? throw new ArgumentNullException(nameof(loadFacilitiesService));
        _passwordComplexityValidationService = passwordComplexityValidationService ?? throw new ArgumentNullException(nameof(passwordComplexityValidationService));
        _messageInformationProviders = messageInformationProviders ?? throw new ArgumentNullException(nameof(messageInformationProviders));
        _serializationProviderService = serializationProviderService ?? throw new ArgumentNullException(nameof(serializationProviderService));
        _deserializationProviderService = deserializationProviderService ?? throw new ArgumentNullException(nameof(deserializationProviderService));
        _patientDataLoadOptionsProviderService = patientDataLoadOptionsProviderService ?? throw new ArgumentNullException(nameof(patientDataLoadOptionsProviderService));
        _loadUserProfileManagementConfigurationService = loadUserProfileManagementConfigurationService ?? throw new ArgumentNullException(nameof(loadUserProfileManagementConfigurationService));

        // Each tuple becomes one choice: Item2 is the shown name and Item1 is the value compared
        // against the user's Language, e.g. a tuple (code, label) gives Name = label and Value =
        // code.
        var languages = applicationLanguageListService.Get()
            .Select(l => new BindableNameValueObject<string, string>
            {
                Name = l.Item2,
                Value = l.Item1
            }).ToList();

        Languages = languages;

        // Read once, so later changes to the capabilities don't affect this instance.
        var systemConfigurationCapabilities = applicationSystemInformationService.Get().SystemConfigurationCapabilities;
        UsePatientDataLoadOptions = systemConfigurationCapabilities.SupportsPatientDataLoadOptions;
        SupportWorkingList = systemConfigurationCapabilities.SupportsPatientWorkingList;
    }

    /// <summary>
    /// IsWaiting stays true for the whole load and the finally block clears it even if a step
    /// throws. Data is set before the base initialization, and the selection is set after it.
    /// </summary>
    public override async Task InitializeAsync(object? parameter, CancellationToken cancellationToken)
    {
        try
        {
            IsWaiting = true;

            // May be null; the item then gets no message service to use.
            var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

            // Looks up only the authenticated user's id, so at most one entity is expected;
            // FirstOrDefault leaves _user null when none comes back.
            _user = (await _loadActiveUserListService.LoadByIdsAsync(new[]
                {
                    _userManagementSystemInformationService.AuthenticationUserInformation.UserId
                }
                , cancellationToken)).Entities.FirstOrDefault();


            UserPersonalSettings? userPersonalSettings;
            // A missing user or an empty blob falls back to the user-management configuration
            // defaults. Otherwise the stored blob is deserialized, so both paths yield the same
            // three settings.
            if (string.IsNullOrEmpty(_user?.SettingsBlob))
            {
                var userManagementConfiguration = _loadUserProfileManagementConfigurationService.Load();
                userPersonalSettings = new UserPersonalSettings
                {
                    PatientDataLoadOption = userManagementConfiguration.DefaultPatientDataLoadOption,
                    PatientDataLoadOptionIncludeWorklist = userManagementConfiguration.DefaultPatientDataLoadOptionIncludeWorklist,
                    PatientSelectLinkedTests = userManagementConfiguration.DefaultPatientSelectLinkedTests
                };
            }
            else
            {
                userPersonalSettings = _deserializationProviderService.Deserialize<UserPersonalSettings>(_user.SettingsBlob);
            }

            List<BindableCheckListObject<DataLoadOption>>? patientDataLoadOptions = null;
            // Without this capability the list stays null, so the item's PatientDataLoadOption
            // also stays null.
            if (UsePatientDataLoadOptions)
            {
                patientDataLoadOptions = _patientDataLoadOptionsProviderService.GetOptions()
                    .Select(o => new BindableCheckListObject<DataLoadOption>(o.Item1, o.Item2))
                    .ToList();
            }

            // Null entries are skipped, and only facilities whose SiteId equals the user's SiteId
            // are kept.
            var facilities = (await _loadFacilitiesService.LoadAsync(false, cancellationToken))
                .Where(f => f != null && f.SiteId == _user?.SiteId)
                .Select(s => new BindableNameValueObject<string, Guid?>
                {
                    Name = s.Name,
                    Value = s.Id
                }).ToList();

            // Null when the user has no FacilityId or when that facility isn't among the user's
            // site's facilities.
            var defaultFacility = facilities.FirstOrDefault(uf => uf != null && _user != null && uf.Value == _user.FacilityId);

            // The load option is matched by value against the personal settings; with no list or
            // no match it stays null. The two flags are copied straight from the settings.
            var item = new PersonalSettingsViewItemModel(_passwordComplexityValidationService, userManagementMessageService, _user?.IsPasswordChangeRequired)
            {
                Language = Languages.FirstOrDefault(d => d.Value == _user.Language),
                DefaultFacility = defaultFacility,
                Modified = _user?.Modified,
                PatientDataLoadOption = patientDataLoadOptions?.FirstOrDefault(lo => lo.Value == userPersonalSettings.PatientDataLoadOption),
                PatientDataLoadOptionIncludeWorklist = userPersonalSettings.PatientDataLoadOptionIncludeWorklist,
                PatientSelectLinkedTests = userPersonalSettings.PatientSelectLinkedTests
            };

            FacilityList = facilities;
            PatientDataLoadOptions = patientDataLoadOptions;
            // Wrapped in a one-element array, so the list shows only the current user's settings.
            Data = new[] { item };

            await base.InitializeAsync(parameter, cancellationToken);

            SelectedItem = Data?.FirstOrDefault();
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Blocking twin of InitializeAsync with the same steps and order. Keep the two in step when
    /// changing either one.
    /// </summary>
    public override void Initialize(object? parameter)
    {
        try
        {
            IsWaiting = true;

            var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

            _user = _loadActiveUserListService.LoadByIds(new[]
                {
                    _userManagementSystemInformationService.AuthenticationUserInformation.UserId
                }
            ).Entities.FirstOrDefault();


            UserPersonalSettings? userPersonalSettings;
            if (string.IsNullOrEmpty(_user?.SettingsBlob))
            {
                var userManagementConfiguration = _loadUserProfileManagementConfigurationService.Load();
                userPersonalSettings = new UserPersonalSettings
                {
                    PatientDataLoadOption = userManagementConfiguration.DefaultPatientDataLoadOption,
                    PatientDataLoadOptionIncludeWorklist = userManagementConfiguration.DefaultPatientDataLoadOptionIncludeWorklist,
                    PatientSelectLinkedTests = userManagementConfiguration.DefaultPatientSelectLinkedTests
                };
            }
            else
            {
                userPersonalSettings = _deserializationProviderService.Deserialize<UserPersonalSettings>(_user.SettingsBlob);
            }

            List<BindableCheckListObject<DataLoadOption>>? patientDataLoadOptions = null;
            if (UsePatientDataLoadOptions)
            {
                patientDataLoadOptions = _patientDataLoadOptionsProviderService.GetOptions()
                    .Select(o => new BindableCheckListObject<DataLoadOption>(o.Item1, o.Item2))
                    .ToList();
            }

            // Same site filter as the async path, using the blocking Load call.
            var facilities = _loadFacilitiesService
                .Load(false)
                .Where(f => f != null && f.SiteId == _user?.SiteId)
                .Select(s => new BindableNameValueObject<string, Guid?>
                {
                    Name = s.Name,
                    Value = s.Id
                })
                .ToList() ?? new List<BindableNameValueObject<string, Guid?>>();

            var defaultFacility = facilities.FirstOrDefault(uf => uf != null && _user != null && uf.Value == _user.FacilityId);

            var item = new PersonalSettingsViewItemModel(_passwordComplexityValidationService, userManagementMessageService, _user?.IsPasswordChangeRequired)
            {
                Language = Languages.FirstOrDefault(d => d.Value == _user.Language),
                DefaultFacility = defaultFacility,
                Modified = _user?.Modified,
                PatientDataLoadOption = patientDataLoadOptions?.FirstOrDefault(lo => lo.Value == userPersonalSettings.PatientDataLoadOption),
                PatientDataLoadOptionIncludeWorklist = userPersonalSettings.PatientDataLoadOptionIncludeWorklist,
                PatientSelectLinkedTests = userPersonalSettings.PatientSelectLinkedTests
            };

            FacilityList = facilities;
            PatientDataLoadOptions = patientDataLoadOptions;
            Data = new[] { item };

            // Runs after Data is assigned, as in the async path, and the selection is set only
            // afterwards.
            base.Initialize(parameter);

            SelectedItem = Data?.FirstOrDefault();
        }
        finally
        {
            IsWaiting = false;
        }
    }

    /// <summary>
    /// Returns false when the update fails and a warning has been shown, and true once the item has
    /// been committed.
    /// </summary>
    protected override async Task<bool> SaveItemChanges()
    {
        _cancellationTokenSource = new CancellationTokenSource();
        (var success, Guid? entityId, DateTime? changedOn) = await SaveUserChangesAsync(SelectedItem, _cancellationTokenSource.Token);

        // On failure the returned entity id is looked up as a user-management message id. If no
        // provider exists or the lookup yields null, the generic store-failure text is shown
        // instead.
        if (!success)
        {
            var userManagementMessageService = _messageInformationProviders.FirstOrDefault(x => x.MessageCategoryId == UserManagementMessageIds.CategoryId);

            var message = userManagementMessageService?.GetMessageTextOrDefault(entityId.GetValueOrDefault()) ??
                          UserInterface.Resources.StringResources.Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

            _ = MessageBoxService.Show(message, UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
        }

        // changedOn is the Modified value written onto _user before the update, so the item keeps
        // the timestamp that was sent.
        SelectedItem.Modified = changedOn.Value;
        // Clearing both password fields before Commit keeps the entered password out of the
        // committed state.
        SelectedItem.Password.Value = string.Empty;
        SelectedItem.Verification.Value = string.Empty;
        SelectedItem.IsNew = false;
        // Commit runs after the field resets, so the cleared values become the item's baseline.
        SelectedItem.Commit();

        // Needed so that buttons are updated accordingly after commit on the user settings.
        CommandManager.InvalidateRequerySuggested();
        return true;
    }

    /// <summary>
    /// Copies the edited values into the cached _user and sends it to the update service. It
    /// returns the update result, the entity id and the Modified value that was sent.
    /// </summary>
    private async Task<(bool, Guid?, DateTime?)> SaveUserChangesAsync(PersonalSettingsViewItemModel settings, CancellationToken cancellationToken)
    {
        _user.Password = settings.Password.Value;
        _user.Language = settings.Language.Value.Value;
        _user.FacilityId = settings.DefaultFacility.Value?.Value;
        // A null Modified on the item gives the current local time; otherwise the loaded value is
        // sent unchanged.
        _user.Modified = settings.Modified ?? DateTime.Now;
        // When load options are off, SettingsBlob is not touched, so whatever blob was loaded is
        // sent back as it was.
        if (UsePatientDataLoadOptions)
        {
            // Reads from SelectedItem, which is the same object SaveItemChanges passes in as
            // settings.
            var userLoadOptions = new UserPersonalSettings
            {
                PatientDataLoadOption = SelectedItem.PatientDataLoadOption.Value.Value,
                PatientDataLoadOptionIncludeWorklist = SelectedItem.PatientDataLoadOptionIncludeWorklist.Value,
                PatientSelectLinkedTests = SelectedItem.PatientSelectLinkedTests.Value
            };

            // The three settings are stored as one serialized string, the same form that
            // initialization deserializes.
            _user.SettingsBlob = _serializationProviderService.Serialize(userLoadOptions);
        }

        (bool success, Guid? entityId) response = await _saveUserService.UpdateAsync(_user, cancellationToken);

        // Returns _user.Modified, the value set above, as the change time.
        return (response.success, response.entityId, _user.Modified);
    }
}
