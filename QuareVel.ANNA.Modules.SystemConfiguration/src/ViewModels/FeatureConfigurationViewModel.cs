/*
 * Lets the user switch each test type (ABR, ASSR, DPOAE, TEOAE and AEP) between active and
 * inactive, showing all five switches as one row. The constructor resolves each test type's
 * display name through a provider chosen by the tracking system configuration. Initialize and
 * InitializeAsync load the FeatureConfiguration and map each of its flags onto one of two shared
 * Active/Inactive options. They publish that single row and select it. SaveItemChanges runs the
 * write-back on a worker thread and reports the outcome in a message box. The loaded configuration
 * object is kept in _featureConfiguration and reused by the save, so a save can only succeed after
 * initialization has run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.SystemConfiguration.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using DevExpress.Mvvm.Native;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;
using QuareVel.ANNA.Modules.SystemConfiguration.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.FeatureManagement;
using QuareVel.Infrastructure;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.ANNA.Modules.SystemConfiguration.ViewModels
{
    public class FeatureConfigurationViewModel : ListViewModelBase<FeatureConfigurationViewItemModel>, IFeatureConfigurationViewModel
    {
        #region Public Properties

        /// <summary>
        /// The two Active/Inactive options offered by the view; each state held by the row starts
        /// out as one of these same instances.
        /// </summary>
        public IEnumerable<BindableNameValueObject<string, bool>> ActiveInactiveSetting { get => GetProperty(() => ActiveInactiveSetting); private set => SetProperty(() => ActiveInactiveSetting, value); }

        /// <summary>
        /// This and the other four test-type names below are filled once in the constructor and are
        /// not refreshed later.
        /// </summary>
        public string AbrScreeningTestTypeName { get => GetProperty(() => AbrScreeningTestTypeName); set => SetProperty(() => AbrScreeningTestTypeName, value); }

        public string TeoaeScreeningTestTypeName { get => GetProperty(() => TeoaeScreeningTestTypeName); set => SetProperty(() => TeoaeScreeningTestTypeName, value); }

        public string DpoaeScreeningTestTypeName { get => GetProperty(() => DpoaeScreeningTestTypeName); set => SetProperty(() => DpoaeScreeningTestTypeName, value); }

        public string AssrScreeningTestTypeName { get => GetProperty(() => AssrScreeningTestTypeName); set => SetProperty(() => AssrScreeningTestTypeName, value); }

        public string AepsTestTypeName { get => GetProperty(() => AepsTestTypeName); set => SetProperty(() => AepsTestTypeName, value); }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Dependencies are forwarded to the base class first, then the feature load/save services
        /// and message providers are stored. The tracking system configuration is loaded only here,
        /// to pick the name provider.
        /// </summary>
        public FeatureConfigurationViewModel([NotNull] ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, ILoadConfigurationService<FeatureConfiguration> loadFeatureConfigurationService, ISaveConfigurationService<FeatureConfiguration> saveFeatureConfigurationService, ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService, IProvideMessageIdInformationService[] messageProviderServices, IVerifyAccessPermissionService verifyAccessPermissionService, IApplicationSystemInformationService applicationSystemInformationService, ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService, ILoadSystemConfigurationService<UiLayoutConfiguration> loadUiLayoutSystemConfigurationService, ISaveSystemConfigurationService<UiLayoutConfiguration> saveUiLayoutSystemConfigurationService)
            : base(logFactoryService, verifyAccessPermissionService, applicationSystemInformationService, loadSystemConfigurationService, loadUiLayoutSystemConfigurationService, saveUiLayoutSystemConfigurationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            if (typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }

            _loadFeatureConfigurationService = loadFeatureConfigurationService ?? throw new ArgumentNullException(nameof(loadFeatureConfigurationService));

            _saveFeatureConfigurationService = saveFeatureConfigurationService ?? throw new ArgumentNullException(nameof(saveFeatureConfigurationService));

            _messageInformationProviders = messageProviderServices ?? throw new ArgumentNullException(nameof(messageProviderServices));

            // The configured tracking system id is the key passed when resolving the test-type
            // name provider, so the labels depend on the selected tracking system.
            var selectedTrackingSystemGuid = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;
            var testTypeNameProvider = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(selectedTrackingSystemGuid);

            AbrScreeningTestTypeName = testTypeNameProvider.Get(TestType.AbrScreening);
            AssrScreeningTestTypeName = testTypeNameProvider.Get(TestType.AssrScreening);
            DpoaeScreeningTestTypeName = testTypeNameProvider.Get(TestType.DpoaeScreening);
            TeoaeScreeningTestTypeName = testTypeNameProvider.Get(TestType.TeoaeScreening);
            // The AEP label is taken from TestType.Aeps, not from a screening test type.
            AepsTestTypeName = testTypeNameProvider.Get(TestType.Aeps);
        }

        #endregion Constructor

        #region ViewModelBase

        /// <summary>
        /// Asynchronous twin of Initialize with the same mapping steps; the only difference is that
        /// it awaits the base initialization. IsWaiting is cleared in finally, so a failing Load
        /// still ends the busy state.
        /// </summary>
        public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
        {
            try
            {
                IsWaiting = true;

                // A new option list is built on every initialization: the Active entry carries
                // true and the Inactive entry carries false.
                var toggleState = new List<BindableNameValueObject<string, bool>>();

                toggleState.AddRange([
                    new BindableNameValueObject<string, bool>{ Name = StringResources.FeatureConfigurationViewModel_TestModuleConfiguration_StateActive, Value = true},
                    new BindableNameValueObject<string, bool>{ Name = StringResources.FeatureConfigurationViewModel_TestModuleConfiguration_StateInactive, Value = false},
                ]);

                // The loaded object is kept, not copied; SaveAuditTrailConfigurationSettingChanges
                // later writes the user's choices into this same instance.
                _featureConfiguration = _loadFeatureConfigurationService.Load();

                // Each state starts on the option whose Value equals the configuration flag; for
                // example, IsDpoaeScreeningEnabled false selects the Inactive entry. If no option
                // matches, the fallback is the first entry, Active. The AEP switch is read from
                // IsAepsEnabled.
                var item = new FeatureConfigurationViewItemModel()
                {
                    IsAbrScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsAbrScreeningEnabled) ?? toggleState.First()),
                    IsAssrScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsAssrScreeningEnabled) ?? toggleState.First()),
                    IsAepsScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsAepsEnabled) ?? toggleState.First()),
                    IsTeoaeScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsTeoaeScreeningEnabled) ?? toggleState.First()),
                    IsDpoaeScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsDpoaeScreeningEnabled) ?? toggleState.First())
                };

                ActiveInactiveSetting = toggleState;

                // The list always holds exactly one row.
                Data = new FeatureConfigurationViewItemModel[] { item };

                await base.InitializeAsync(parameter, cancellationToken);

                // Selection is assigned only after base initialization has finished.
                SelectedItem = Data?.FirstOrDefault(); //Set first UI entry as selected.
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Synchronous version of InitializeAsync; the two bodies are duplicated and must be kept
        /// in step when either changes.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        public override void Initialize(object parameter)
        {
            try
            {
                IsWaiting = true;

                // Same Active=true / Inactive=false pair as in InitializeAsync.
                var toggleState = new List<BindableNameValueObject<string, bool>>();

                toggleState.AddRange([
                    new BindableNameValueObject<string, bool>{ Name = StringResources.FeatureConfigurationViewModel_TestModuleConfiguration_StateActive, Value = true},
                    new BindableNameValueObject<string, bool>{ Name = StringResources.FeatureConfigurationViewModel_TestModuleConfiguration_StateInactive, Value = false},
                ]);

                // Replaces any configuration object loaded by an earlier initialization.
                _featureConfiguration = _loadFeatureConfigurationService.Load();

                var item = new FeatureConfigurationViewItemModel()
                {
                    IsAbrScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsAbrScreeningEnabled) ?? toggleState.First()),
                    IsAssrScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsAssrScreeningEnabled) ?? toggleState.First()),
                    IsAepsScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsAepsEnabled) ?? toggleState.First()),
                    IsTeoaeScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsTeoaeScreeningEnabled) ?? toggleState.First()),
                    IsDpoaeScreeningEnabled = new StateDataType<BindableNameValueObject<string, bool>>(toggleState.FirstOrDefault(ds =>
                        ds?.Value == _featureConfiguration.IsDpoaeScreeningEnabled) ?? toggleState.First())
                };

                ActiveInactiveSetting = toggleState;

                Data = new FeatureConfigurationViewItemModel[] { item };

                base.Initialize(parameter);

                SelectedItem = Data?.FirstOrDefault(); //Set first UI entry as selected.
            }
            finally
            {
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Runs the blocking save on the thread pool and awaits it. An exception thrown by the save
        /// service comes back through this await. A false result covers every path where nothing
        /// was written, including when no switch changed.
        /// </summary>
        protected override async Task<bool> SaveItemChanges()
        {
            var (result, messageId, lastModified) =
                await Task.Run(SaveAuditTrailConfigurationSettingChanges); //Save blocks thread

            if (result == false)
            {
                // Only the first provider whose category matches the system configuration
                // management category is used; null entries in the array are skipped.
                var messageProvider = _messageInformationProviders.FirstOrDefault(x =>
                    x != null && x.MessageCategoryId == SystemConfigurationManagementMessageIds.CategoryId);
                // The helper returns a null message id on every path, so the lookup is done with
                // Guid.Empty. If no provider or text is found, the generic store-failure text is
                // shown.
                var message = messageProvider?.GetMessageTextOrDefault(messageId ?? Guid.Empty) ??
                              UserInterface.Resources.StringResources
                                  .Settings_Common_StoreOperation_Unsuccess_MessageBox_Text;

                MessageBoxService.Show(message,
                    UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption,
                    MessageBoxButton.OK, MessageBoxImage.Warning);

                return false;
            }

            // On success, the row's Modified value is copied back and the row is committed.
            if (SelectedItem != null)
            {
                // The returned timestamp is the row's own Modified value, so this assignment
                // leaves it as it was.
                if (lastModified != null)
                {
                    SelectedItem.Modified = lastModified.Value;
                }

                SelectedItem.Commit();
            }

            // Tells the user when the change takes effect; it is shown with a Warning icon like
            // the failure message.
            MessageBoxService.Show(StringResources.FeatureConfiguration_SaveChange_EffectiveNotification,
                UserInterface.Resources.StringResources.Settings_SaveEntity_MessageBox_Caption,
                MessageBoxButton.OK, MessageBoxImage.Warning);

            // Makes WPF re-query CanExecute on commands, so buttons bound to save or change state
            // update right away.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested(); // force UI update

            return true;
        }

        /// <summary>
        /// Returns true only when a row is selected, at least one of its five states reports
        /// IsChanged, and a configuration has been loaded; otherwise it returns (false, null,
        /// null). When it does save, it writes all five flags, not only the changed ones. A missing
        /// state or option falls back to true. For example, DPOAE set to Inactive gives
        /// IsDpoaeScreeningEnabled = false.
        /// </summary>
        private (bool result, Guid? messageId, DateTime? lastModified) SaveAuditTrailConfigurationSettingChanges()
        {
            if (SelectedItem != null)
            {
                if (SelectedItem.IsAbrScreeningEnabled?.IsChanged == true
                      || SelectedItem.IsAssrScreeningEnabled?.IsChanged == true
                      || SelectedItem.IsDpoaeScreeningEnabled?.IsChanged == true
                      || SelectedItem.IsTeoaeScreeningEnabled?.IsChanged == true
                      || SelectedItem.IsAepsScreeningEnabled?.IsChanged == true
                   ) //check all changes made by the user in the view items
                {
                    if (_featureConfiguration != null)
                    {
                        _featureConfiguration.IsAbrScreeningEnabled = SelectedItem.IsAbrScreeningEnabled?.Value?.Value ?? true;
                        _featureConfiguration.IsAssrScreeningEnabled = SelectedItem.IsAssrScreeningEnabled?.Value?.Value ?? true;
                        _featureConfiguration.IsDpoaeScreeningEnabled = SelectedItem.IsDpoaeScreeningEnabled?.Value?.Value ?? true;
                        _featureConfiguration.IsTeoaeScreeningEnabled = SelectedItem.IsTeoaeScreeningEnabled?.Value?.Value ?? true;
                        _featureConfiguration.IsAepsEnabled = SelectedItem.IsAepsScreeningEnabled?.Value?.Value ?? true;

                        // Runs on the worker thread started by SaveItemChanges.
                        _saveFeatureConfigurationService.Save(_featureConfiguration);

                        return (true, null, SelectedItem.Modified);
                    }
                }
            }

            return (false, null, null);
        }

        #endregion ViewModelBase

        #region Overrides

        /// <summary>
        /// Permission checked by the base class before saving is allowed.
        /// </summary>
        protected override Guid? UserSavePermission => SystemConfigurationPermissions.EditConfiguration;

        #endregion Overrides

        #region Fields

        private readonly ILoadConfigurationService<FeatureConfiguration> _loadFeatureConfigurationService;
        private readonly ISaveConfigurationService<FeatureConfiguration> _saveFeatureConfigurationService;
        private readonly IProvideMessageIdInformationService[] _messageInformationProviders;

        /// <summary>
        /// Null until the first initialization; SaveAuditTrailConfigurationSettingChanges returns
        /// false while it is null.
        /// </summary>
        private FeatureConfiguration _featureConfiguration;

        #endregion Fields
    }
}
