/*
 * Runs the main window: it builds the hamburger menu, turns frame navigation into per-module
 * dependency scopes, and keeps device and data-exchange menu entries up to date. Menu items all
 * share one navigation command that calls FrameNavigationService.Navigate. The Navigating handler
 * then creates or reuses a lifetime scope for the target and installs that scope's view locator,
 * and the Navigated handler updates selection, header and audit trail and completes any pending
 * async request. Device-discovery events are moved to the UI thread, where they add, update or
 * remove device items, each with its own scope. Initialize must run once before use, and Dispose
 * cancels synchronizations, disposes every scope and stops discovery.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using QuareVel.ANNA.Application.Models;
using QuareVel.ANNA.Application.Resources;
using StringResources = QuareVel.ANNA.Application.Resources.StringResources;
using QuareVel.ANNA.Modules.Contracts;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DataExchange.ViewModels;
using QuareVel.ANNA.Modules.Contracts.ConnectedDevice.ViewModels;
using QuareVel.ANNA.Modules.DataExchangePreset.Models;
using QuareVel.ANNA.Modules.DeviceSynchronization.Model;
using QuareVel.ANNA.Services.Contracts;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ANNA.Services.Contracts.Help;
using QuareVel.ANNA.UserInterface.Contracts.Application.Services;
using QuareVel.ANNA.UserInterface.Contracts.Application.ViewModel;
using QuareVel.ANNA.UserInterface.Converters;
using QuareVel.ANNA.UserInterface.Infrastructure;
using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.Device.Communication.Contracts.Discovery;
using QuareVel.Device.Communication.Model;
using QuareVel.Dto;
using QuareVel.IoC.Contracts.Services;
using QuareVel.JobManagement.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.AuditTrail.Contracts;
using QuareVel.AuditTrail.Contracts.Model;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.Contracts.Services;
using QuareVel.AuditTrail.Business.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemRecoveryManagement.Contracts;
using QuareVel.SystemRecoveryManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.UserInterface.Wpf.Common.Converters;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserInterface.Model.Gui;
using DevExpress.Xpf.WindowsUI.Navigation;
using QuareVel.TrackingManagement.Contracts;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.ANNA.Application.ViewModels
{
    /// <summary>
    /// Main application window view model.
    /// </summary>
    public class MainViewModel : NavigationViewModelBase, IMainViewModel, IProvideCanLeaveModule,
        IProvideViewModelInitialization, INavigateToModuleProviderService, IMessagingNotificationButtonProviderService,
        IMainMenuManagerProviderService, IProvidePrepareLogoff, IDisposable
    {
        /// <summary>
        /// Module names for which NavigateToModule does not return IsAlreadyCurrentView when the
        /// current view already has the target type. Several device items share one view type, so a
        /// second device must still be reachable while another device's view is shown.
        /// </summary>
        private static readonly IEnumerable<string> AllowedModulesWithMultipleMenuItems = new[] { ModuleNames.ConnectedDevice };

        /// <summary>
        /// Lifetime scopes keyed by module name, or by "ModuleName_Id" for connected devices. They
        /// are added by OnNavigationFrameNavigating, both Initialize*Infrastructure methods and
        /// CreateDeviceMenuItem, and released by RemoveDeviceMenuItem and PrepareLogoff.
        /// Dictionary.Add throws on a duplicate key, so the infrastructure initializers can run
        /// only once per instance.
        /// </summary>
        private readonly Dictionary<string, ITypeResolverService> _modulesLifetimeScopes = new Dictionary<string, ITypeResolverService>();

        /// <summary>
        /// Menu items whose IsSelected flag OnNavigationFrameNavigated toggles.
        /// GetAndInitializeMenuItems fills it, and AddMenuItemToMainMenu and
        /// RemoveMenuItemFromMainMenu keep it in step with the visible menu.
        /// </summary>
        private readonly List<SelectableItemModel> _selectableMenuItems = new List<SelectableItemModel>();

        private readonly ILogger _logger;

        private readonly ITypeResolverService _typeResolverService;

        private readonly IProvideDateTimeInformation _dateTimeInformationService;

        private readonly IProvideModuleNameTypeMappingService _moduleNameTypeMappingService;

        private readonly IAuditTrailGlobalInformationStorageService _auditTrailGlobalInformationStorageService;

        private readonly IProvideMenuItemsService _menuItemsService;

        private readonly ISaveDtoAuditTrailInformationService _auditTrailInformationSaveService;

        private readonly IProvideDeviceDiscoveryService _deviceDiscoveryService;

        private readonly IProvideInstrumentImage _deviceImageFactoryService;

        private readonly IProvideDeviceNavigationItemModelCreationService _deviceNavigationItemModelCreationService;

        private readonly ILoadDataExchangeConfigurationPresetListService _loadDataExchangePresetListService;

        private readonly IOpenHelpService _openHelpService;

        private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;

        private readonly IProvideUnhandledExceptionHelperService _unhandledExceptionHelperService;

        private readonly ILoadConfigurationService<StandaloneApplicationBackupConfiguration> _dataStoreBackupConfigurationLoadService;

        private readonly IApplicationBackupService _localDataStoreBackupService;

        private readonly ILoadConfigurationService<TrackingSystemConfiguration> _loadTrackSystemConfigurationService;

        private readonly IVerifyIsAnyAudiologyTestAvailableService _isAnyAudiologyTestAvailableVerificationService;

        private readonly IRunMaintenanceJobsService _runMaintenanceJobsService;

        private readonly IApplicationSystemInformationService _applicationSystemInformationService;

        private readonly IProvideDataStoreRecoveryInformationService _dataStoreRecoveryInformationService;

        /// <summary>
        /// View accepted by the last navigation that was not cancelled, if it implements
        /// IProvideSuspendOperation. TryLeave asks it whether the user may leave.
        /// </summary>
        private IProvideSuspendOperation _newSuspendableView;

        /// <summary>
        /// Read once in the constructor, so a configuration change takes effect only in a new
        /// instance.
        /// </summary>
        public readonly bool _isAuditTrailEnabled;

        /// <summary>
        /// Pending result of NavigateToModuleAsync. OnNavigationFrameNavigated completes it. Only
        /// one request is tracked, and a newer async call replaces it.
        /// </summary>
        private TaskCompletionSource<NavigationRequestResult> _navigateToModuleTcs;

        /// <summary>
        /// Makes Dispose run its cleanup at most once.
        /// </summary>
        private bool _isDisposed;

        public MainViewModel(ILogFactoryService logFactoryService,
            ITypeResolverService typeResolverService,
            IProvideDateTimeInformation dateTimeInformationService,
            IProvideModuleNameTypeMappingService moduleNameTypeMappingService,
            IAuditTrailGlobalInformationStorageService auditTrailGlobalInformationStorageService,
            ILoadConfigurationService<AuditTrailConfigurationSettings> auditTrailConfigurationSettingsService,
            IProvideMenuItemsService menuItemsService,
            ISaveDtoAuditTrailInformationService auditTrailInformationSaveService,
            IProvideDeviceDiscoveryService deviceDiscoveryService,
            IProvideInstrumentImage deviceImageFactoryService,
            IProvideDeviceNavigationItemModelCreationService deviceNavigationItemModelCreationService,
            ILoadDataExchangeConfigurationPresetListService loadDataExchangePresetListService,
            IProvideUnhandledExceptionHelperService unhandledExceptionHelperService,
            ILoadConfigurationService<StandaloneApplicationBackupConfiguration> dataStoreBackupConfigurationLoadService,
            IApplicationBackupService localDataStoreBackupService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackSystemConfigurationService,
            IVerifyIsAnyAudiologyTestAvailableService isAnyAudiologyTestAvailableVerificationService,
            IOpenHelpService openHelpService,
            IVerifyAccessPermissionService verifyAccessPermissionService,
            IRunMaintenanceJobsService runMaintenanceJobsService,
            IApplicationSystemInformationService applicationSystemInformationService,
            IProvideDataStoreRecoveryInformationService dataStoreRecoveryInformationService)
        {
            // These two services are used only inside the constructor and are not stored, so they
            // are checked explicitly here rather than with the ?? throw pattern.
            if (auditTrailConfigurationSettingsService == null)
            {
                throw new ArgumentNullException(nameof(auditTrailConfigurationSettingsService));
            }

            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));

            _dateTimeInformationService =
                dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));

            _moduleNameTypeMappingService = moduleNameTypeMappingService ?? throw new ArgumentNullException(nameof(moduleNameTypeMappingService));

            _auditTrailGlobalInformationStorageService = auditTrailGlobalInformationStorageService ?? throw new ArgumentNullException(nameof(auditTrailGlobalInformationStorageService));

            _menuItemsService = menuItemsService ?? throw new ArgumentNullException(nameof(menuItemsService));

            _auditTrailInformationSaveService = auditTrailInformationSaveService ??
                                                throw new ArgumentNullException(nameof(auditTrailInformationSaveService));

            _deviceDiscoveryService = deviceDiscoveryService ?? throw new ArgumentNullException(nameof(deviceDiscoveryService));

            _deviceImageFactoryService = deviceImageFactoryService ?? throw new ArgumentNullException(nameof(deviceImageFactoryService));

            _deviceNavigationItemModelCreationService = deviceNavigationItemModelCreationService ?? throw new ArgumentNullException(nameof(deviceNavigationItemModelCreationService));

            _loadDataExchangePresetListService = loadDataExchangePresetListService ?? throw new ArgumentNullException(nameof(loadDataExchangePresetListService));

            _unhandledExceptionHelperService = unhandledExceptionHelperService ?? throw new ArgumentNullException(nameof(unhandledExceptionHelperService));

            _openHelpService = openHelpService ?? throw new ArgumentNullException(nameof(openHelpService));

            _verifyAccessPermissionService =
                verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));

            _dataStoreBackupConfigurationLoadService =
                dataStoreBackupConfigurationLoadService ??
                throw new ArgumentNullException(nameof(dataStoreBackupConfigurationLoadService));

            _localDataStoreBackupService =
                localDataStoreBackupService ?? throw new ArgumentNullException(nameof(localDataStoreBackupService));

            _loadTrackSystemConfigurationService =
                loadTrackSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadTrackSystemConfigurationService));

            _isAnyAudiologyTestAvailableVerificationService =
                isAnyAudiologyTestAvailableVerificationService ??
                throw new ArgumentNullException(nameof(isAnyAudiologyTestAvailableVerificationService));

            _runMaintenanceJobsService = runMaintenanceJobsService ??
                                         throw new ArgumentNullException(nameof(runMaintenanceJobsService));

            _applicationSystemInformationService =
                applicationSystemInformationService ??
                throw new ArgumentNullException(nameof(applicationSystemInformationService));

            _dataStoreRecoveryInformationService = dataStoreRecoveryInformationService ??
                                                   throw new ArgumentNullException(
                                                       nameof(dataStoreRecoveryInformationService));

            _logger = logFactoryService.Create(nameof(MainViewModel));

            // Both device and data-exchange lists start empty, so the Union calls in
            // AddMenuItemToMainMenu always have a source to extend.
            DeviceMenuItems = new List<DeviceNavigationItemModel>();

            DataExchangeMenuItems = new List<DataExchangeNavigationItemModel>();

            // The audit trail setting is loaded eagerly, so a failing configuration load fails
            // construction.
            _isAuditTrailEnabled = auditTrailConfigurationSettingsService.Load().EnableAuditTrail;
        }

        /// <summary>
        /// Looked up on every access. It is null when no INavigationService is registered or the
        /// registered one is another type, which is why callers check for null.
        /// </summary>
        private FrameNavigationService FrameNavigationService => GetService<INavigationService>() as FrameNavigationService;

        /// <summary>
        /// <see cref="INavigateToModuleProviderService.NavigateToModuleAsync(string, object, CancellationToken)" />
        /// </summary>
        private ICommand NavigateToModuleCommand
        {
            get
            {
                // Created lazily and shared by every navigation menu item. The parameter is a
                // ModuleNavigationInformationModel, and the NavigationRequestResult is discarded.
                return _navigateToModuleCommand ?? (_navigateToModuleCommand = new DelegateCommand<ModuleNavigationInformationModel>(
                    model => NavigateToModule(model)));
            }
        }

        private ICommand _navigateToModuleCommand;

        /// <summary>
        /// Gets or sets the header to use for the HamburgerMenuControl.
        /// </summary>
        public object HamburgerHeader
        {
            // Set by OnNavigationFrameNavigated, first to the navigation key, then to the selected
            // item's content or the device name.
            get => GetProperty(() => HamburgerHeader);
            private set => SetProperty(() => HamburgerHeader, value);
        }

        /// <summary>
        /// Gets the items to use for the HamburgerMenuControl's BottomBar.
        /// </summary>
        public ObservableCollection<IHamburgerMenuBottomBarItemViewModel> HamburgerMenuBottomBarItems
        {
            get => GetProperty(() => HamburgerMenuBottomBarItems);
            private set => SetProperty(() => HamburgerMenuBottomBarItems, value);
        }

        /// <summary>
        /// Gets the items to use for the HamburgerMenuControl's menu items.
        /// </summary>
        public IEnumerable<IHamburgerMenuItemViewModel> HamburgerMenuItems
        {
            // Always replaced as a whole by AddMenuItemToMainMenu and RemoveMenuItemFromMainMenu.
            // SetProperty then raises change notification, which an in-place edit of a lazy
            // sequence would not.
            get => GetProperty(() => HamburgerMenuItems);
            private set => SetProperty(() => HamburgerMenuItems, value);
        }

        /// <summary>
        /// Gets or sets the selected item of the HamburgerMenuControl.
        /// </summary>
        public object HamburgerMenuSelectedItem
        {
            get => GetProperty(() => HamburgerMenuSelectedItem);
            set => SetProperty(() => HamburgerMenuSelectedItem, value);
        }

        public IMessageBoxService MessageBoxService => GetService<IMessageBoxService>();

        /// <summary>
        /// Built from chained lazy Union and Except calls, so each enumeration re-evaluates the
        /// whole chain.
        /// </summary>
        private IEnumerable<DeviceNavigationItemModel> DeviceMenuItems { get; set; }

        private IEnumerable<DataExchangeNavigationItemModel> DataExchangeMenuItems { get; set; }

        /// <summary>
        /// Gets the <see cref="ICommand"/> instance for invoking the <see cref="OpenHelp"/> method.
        /// </summary>
        public ICommand ShowHelpCommand
        {
            get { return _showHelpCommand ?? (_showHelpCommand = new DelegateCommand(OpenHelp)); }
        }

        private ICommand _showHelpCommand;

        /// <summary>
        /// Gets the <see cref="ICommand"/> instance for invoking the <see cref="OnNavigationFrameNavigating"/> method.
        /// </summary>
        public ICommand OnNavigationFrameNavigatingCommand
        {
            get { return _onNavigationFrameNavigatingCommand ?? (_onNavigationFrameNavigatingCommand = new DelegateCommand<NavigatingEventArgs>(OnNavigationFrameNavigating)); }
        }

        private ICommand _onNavigationFrameNavigatingCommand;

        /// <summary>
        /// Gets the <see cref="ICommand"/> instance for invoking the <see cref="OnNavigationFrameNavigated"/> method.
        /// </summary>
        public ICommand OnNavigationFrameNavigatedCommand
        {
            get { return _onNavigationFrameNavigatedCommand ?? (_onNavigationFrameNavigatedCommand = new DelegateCommand<NavigationEventArgs>(OnNavigationFrameNavigated)); }
        }

        private ICommand _onNavigationFrameNavigatedCommand;

        /// <summary>
        /// Returns true only when no administrative account is active and the user answers Yes to
        /// the reminder.
        /// </summary>
        public bool AnySystemObjectionToQuit()
        {
            return ShallStopCloseApplicationDueToMissingAdministrativeUser();
        }

        #region IProvideCanLeaveModule Members

        /// <summary>
        /// <see cref="IProvideCanLeaveModule.TryLeave"/>
        /// </summary>
        public bool TryLeave()
        {
            // Suspend returning true means the view refuses to leave, the same meaning
            // OnNavigationFrameNavigating gives it. With no suspendable view, leaving is allowed.
            return !(_newSuspendableView?.Suspend() ?? false);
        }

        #endregion

        public void SetIsActive(bool isActive)
        {
        }

        public void PrepareLogoff()
        {
            // Mappings link a module name to the view type that is resolved from the module's
            // scope.
            var moduleNameTypeMappings = _moduleNameTypeMappingService.GetModuleNameTypeMappings();

            // The part of each scope key before the first "_" is matched to a mapping Name, so
            // device keys such as "X_<guid>" match module "X". Scopes without a mapped view type
            // are dropped here and disposed by the final loop. Keys starting with
            // ModuleNames.ConnectedDevice get Order 1, so they are handled after all other
            // modules.
            var items = _modulesLifetimeScopes
                .GroupJoin(moduleNameTypeMappings, kvp => kvp.Key.Split("_").FirstOrDefault(), map => map?.Name,
                    (kvp, group) => new
                    {
                        kvp.Value,
                        kvp.Key,
                        ViewType = group?.FirstOrDefault()?.Type,
                        Order = kvp.Key?.StartsWith(ModuleNames.ConnectedDevice) == true ? 1 : 0
                    })
                .Where(item => item?.ViewType != null)
                .OrderBy(item => item.Order)
                .Select(item => new
                {
                    item.Value,
                    item.Key,
                    item.ViewType
                })
                .ToList();

            // Every resolved view model gets PrepareLogoff before any scope is disposed in the
            // next loop.
            foreach (var item in items)
            {
                if (item != null)
                {
                    var viewModel = item.Value.Resolve(item.ViewType) as IProvidePrepareLogoff;

                    viewModel?.PrepareLogoff();
                }
            }

            // Each scope is disposed and its key removed. This loop walks the copied list, so
            // removing keys does not disturb the enumeration.
            foreach (var item in items)
            {
                if (item != null)
                {
                    item.Value.Dispose();
                    _modulesLifetimeScopes.Remove(item.Key);
                }
            }

            // Disposes the scopes that had no view-type mapping and were skipped above.
            foreach (var instance in _modulesLifetimeScopes.Values)
            {
                instance?.Dispose();
            }

            _modulesLifetimeScopes.Clear();
        }

        #region IProvideViewModelInitialization Members

        /// <summary>
        /// <see cref="IProvideViewModelInitialization.Initialize(object)"/>
        /// </summary>>
        public void Initialize(object parameter)
        {
            // Maintenance blocks until it finishes. The menu must exist before the data-exchange
            // and device steps add items, because AddMenuItemToMainMenu rebuilds
            // HamburgerMenuItems from its current value. Home navigation comes last, once menu,
            // scopes and discovery are set up.
            RunApplicationLevelMaintenance();

            GetAndInitializeMenuItems();

            InitializeMessageHubInfrastructure();

            InitializeDataExchangePresetInfrastructure();

            StartDeviceDetectionService();

            StartPostPrepareTrackingSystemUsage();

            NavigateToHomeModule();
        }

        #endregion

        /// <summary>
        /// <see cref="INavigateToModuleProviderService.NavigateToModule(string, object)"/>
        /// </summary>
        public NavigationRequestResult NavigateToModule(string moduleName, object param)
        {
            var moduleNavigationInformation = new ModuleNavigationInformationModel
            {
                ModuleName = moduleName,
                Param = param
            };

            // The returned Success only means navigation was requested. The frame's Navigated
            // event reports when it completes.
            return NavigateToModule(moduleNavigationInformation);
        }

        /// <summary>
        /// <see cref="INavigateToModuleProviderService.NavigateToModuleAsync(string, object, CancellationToken)"/>
        /// </summary>
        public Task<NavigationRequestResult> NavigateToModuleAsync(string moduleName, object param, CancellationToken cancellationToken)
        {
            var moduleNavigationInformation = new ModuleNavigationInformationModel
            {
                ModuleName = moduleName,
                Param = param
            };

            // The task completes on the next Navigated event, or at once with the result when
            // NavigateToModule does not return Success.
            return NavigateToModuleAsync(moduleNavigationInformation, cancellationToken);
        }

        /// <summary>
        /// <see cref="IMessagingNotificationButtonProviderService.MessagingNotificationButton"/>
        /// </summary>
        public IBadgeBottomBarNavigationItemModel MessagingNotificationButton { get; private set; }

        private void NavigateToHomeModule()
        {
            var moduleNavigationInformation = new ModuleNavigationInformationModel
            {
                ModuleName = ModuleNames.Patients
            };

            // Patients is the start module. Its result is ignored.
            NavigateToModule(moduleNavigationInformation);
        }

        /// <summary>
        /// Extracts an Inner most exception if any, from inputted exception
        /// </summary>
        /// <param name="db">Exception containing multiple non user friendly exceptions</param>
        /// <returns>Innermost exception if any or else the inputted exception itself</returns>>
        private Exception GetInnerMostException(Exception db)
        {
            // Recursively follows InnerException. For A wrapping B wrapping C it returns C, and it
            // returns null for null input.
            if (db?.InnerException == null)
            {
                return db;
            }
            else
            {
                return GetInnerMostException(db.InnerException);
            }
        }

        private void OnNavigationFrameNavigating(NavigatingEventArgs args)
        {
            try
            {
                // A null Source gives an empty key, which still gets its own scope.
                var source = args.Source?.ToString() ?? string.Empty;
                var key = source;

                var deviceNavigationItem = args.Parameter as DeviceNavigationItemModel;

                if (deviceNavigationItem?.Content is DeviceInformationItemModel deviceInformationItem)
                {
                    // Each connected device gets its own scope, keyed by the module source plus
                    // the device information Id. Two devices of the same module then never share view
                    // models. RemoveDeviceMenuItem builds the same "ModuleName_Id" key to find the
                    // scope again.
                    key = $"{source}_{deviceInformationItem.Id}";
                }

                // Reuses the scope when the key is known. CreateDeviceMenuItem registers device
                // scopes in advance under the same key, so those are reused here.
                ITypeResolverService lts;

                if (!_modulesLifetimeScopes.ContainsKey(key))
                {
                    lts = _typeResolverService.CreateLifetimeScope(key);
                    _modulesLifetimeScopes.Add(key, lts);
                }
                else
                {
                    lts = _modulesLifetimeScopes[key];
                }

                // Without a view locator in the scope, the method returns without cancelling, and
                // the frame proceeds with its existing locator.
                if (!(lts?.IsResolvable<IFrameNavigationServiceViewLocatorService>() ?? false))
                {
                    return;
                }

                var frameNavigationServiceViewLocator = lts.Resolve<IFrameNavigationServiceViewLocatorService>();
                if (FrameNavigationService == null)
                {
                    return;
                }

                // The frame's view locator is swapped to this module's scope before it resolves
                // the view, so the view and its view models come from this scope.
                FrameNavigationService.ViewLocator = frameNavigationServiceViewLocator;

                var uiElement = frameNavigationServiceViewLocator.ResolveView(source);

                // The current view is asked to suspend even when the target view cannot be
                // resolved. True means it refuses to be left.
                var cannotLeave = (FrameNavigationService.Current as IProvideSuspendOperation)?.Suspend() ?? false;

                // Navigation is cancelled when no view is found or the current view refuses. Only
                // an accepted view becomes the new suspendable view.
                args.Cancel = uiElement == null || cannotLeave;

                if (!args.Cancel)
                {
                    _newSuspendableView = uiElement as IProvideSuspendOperation;
                }

                // Start runs whenever the resolved view supports it, even if navigation was
                // cancelled. Its argument is the device item, or null for a non-device module.
                if (uiElement is IProvideStartOperation startUiElement)
                {
                    startUiElement.Start(deviceNavigationItem);
                }
            }
            catch (Exception error)
            {
                // The exception is logged and the innermost cause is shown to the user. If the
                // handler reports that the application cannot proceed, it shuts down with exit
                // code 1; otherwise the original exception is rethrown to the frame.
                _logger.Error(error, $"Error navigating to the {args.Source} module.");

                //Extract Innermost Exceptions
                Exception innerMostException = GetInnerMostException(error);

                //Show the error and ask Restart or Shutdown
                var canProceed = _unhandledExceptionHelperService.HandleUnhandledException(innerMostException);

                if (canProceed == false)
                {
                    _unhandledExceptionHelperService.ShutDown(1);
                }
                else throw; //Rethrow
            }
        }

        private void OnNavigationFrameNavigated(NavigationEventArgs args)
        {
            // A non-string or empty Source completes a pending async request with
            // NavigationSetupFailure and changes no selection.
            string key = args?.Source as string;

            if (string.IsNullOrEmpty(key))
            {
                _navigateToModuleTcs?.TrySetResult(NavigationRequestResult.NavigationSetupFailure);
                return;
            }

            // Clears the previous selection first, so at most one tracked item stays selected.
            var selectedMenuItem = _selectableMenuItems.FirstOrDefault(item => item?.IsSelected == true);

            if (selectedMenuItem != null)
            {
                selectedMenuItem.IsSelected = false;
            }

            HamburgerHeader = key;

            // Several items can share an Id, for example two connected devices of one module. The
            // one chosen is then the item passed as the navigation parameter, because
            // CreateDeviceMenuItem sets Param to the item itself.
            var foundMenuItem = _selectableMenuItems.Where(item => item?.Id == key).ToList();
            string connectedDeviceSerial = null;

            if (foundMenuItem.Any())
            {
                SelectableItemModel foundSelectedMenuItem;

                if (foundMenuItem.Count == 1)
                {
                    foundSelectedMenuItem = foundMenuItem.FirstOrDefault();
                }
                else
                {
                    foundSelectedMenuItem = foundMenuItem.FirstOrDefault(x => ReferenceEquals(x, args.Parameter));
                }

                if (foundSelectedMenuItem != null)
                {
                    foundSelectedMenuItem.IsSelected = true;

                    // For a device the header shows its name, and its serial is kept for the audit
                    // entry. Other items show their Content.
                    if (foundSelectedMenuItem.Content is DeviceInformationItemModel foundSelectedMenuItemContent)
                    {
                        HamburgerHeader = foundSelectedMenuItemContent.DeviceName?.Value;
                        connectedDeviceSerial = foundSelectedMenuItemContent.Serial;
                    }
                    else
                    {
                        HamburgerHeader = foundSelectedMenuItem.Content;
                    }
                }
            }

            // Written after the selection update, so the serial is known. Audit failures are
            // logged inside and do not affect the navigation result.
            AuditTrailModuleNavigation(key, connectedDeviceSerial);

            // The field is cleared so that a later navigation does not complete a request that has
            // already finished.
            _navigateToModuleTcs?.TrySetResult(NavigationRequestResult.NavigationCompleted);
            _navigateToModuleTcs = null;
        }

        private void AuditTrailModuleNavigation(string moduleName, string connectedDeviceSerial)
        {
            if (!_isAuditTrailEnabled)
            {
                return;
            }

            // TryGet results are not checked. A missing value leaves the out variable at its
            // default, null, and the entry is written without user data.
            _auditTrailGlobalInformationStorageService.TryGet(Signatures.AuditTrailGlobalInformationUserId, out Guid? userId);

            _auditTrailGlobalInformationStorageService.TryGet(Signatures.AuditTrailGlobalInformationUserLoginName,
                out string loginName);

            // One navigation produces one session holding one data entry with Sequence 0, joined
            // by SessionId and DataEntryId.
            var session = new AuditTrailSession
            {
                Id = Guid.NewGuid(),
                Origin = AuditTrailSignatures.SessionOriginModuleNavigation,
                Timestamp = _dateTimeInformationService.Now,
                UserId = userId,
                UserLoginName = loginName
            };

            var dataEntry = new DtoAuditTrailDataEntry
            {
                Id = Guid.NewGuid(),
                SessionId = session.Id,
                Sequence = 0,
                EntityName = "Module Navigation",
                Operation = AuditTrailOperation.Insert
            };

            var fields = new[]
            {
                new AuditTrailEntityField
                {
                    Id = Guid.NewGuid(),
                    DataEntryId = dataEntry.Id,
                    Name = "@ModuleName",
                    Value = moduleName
                }
            };

            dataEntry.Fields = fields;

            if (!string.IsNullOrEmpty(connectedDeviceSerial))
            {

                var connectedDeviceSerialEntityField =
                    new AuditTrailEntityField
                    {
                        Id = Guid.NewGuid(),
                        DataEntryId = dataEntry.Id,
                        Name = "@Serial",
                        Value = connectedDeviceSerial.ToString()
                    };

                // Adds the @Serial field after @ModuleName only for device navigation.
                dataEntry.Fields = dataEntry.Fields.Union(new[] { connectedDeviceSerialEntityField });
            }

            var auditTrailInformation = new DtoAuditTrailInformation
            {
                Session = session,
                Entries = new[] { dataEntry }
            };

            // A false result is turned into an exception so that both failure paths share the log
            // call. Nothing is rethrown to the caller.
            try
            {
                (var result, var errorMessage) = _auditTrailInformationSaveService.Save(auditTrailInformation);

                if (!result)
                {
                    throw new ApplicationException($"Audit trail save failed with message: {errorMessage}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while saving audit trail information.");
            }
        }

        private NavigationRequestResult NavigateToModule(ModuleNavigationInformationModel moduleNavigationInformation)
        {
            // A null model or an empty module name returns without touching the frame.
            if (string.IsNullOrEmpty(moduleNavigationInformation?.ModuleName))
            {
                return NavigationRequestResult.NavigationSetupFailure;
            }

            var currentViewType = FrameNavigationService?.Current?.GetType();
            var targetViewType = FrameNavigationService?.ViewLocator?.ResolveViewType(moduleNavigationInformation.ModuleName);

            // IsAssignableFrom returns false for a null current type, so the first navigation
            // always goes ahead. ConnectedDevice modules skip this check, as explained at
            // AllowedModulesWithMultipleMenuItems.
            if (targetViewType?.IsAssignableFrom(currentViewType) == true &&
                AllowedModulesWithMultipleMenuItems?.Contains(moduleNavigationInformation.ModuleName) != true)
            {
                return NavigationRequestResult.IsAlreadyCurrentView;
            }

            // The target scope and view are settled later by OnNavigationFrameNavigating and
            // OnNavigationFrameNavigated.
            FrameNavigationService?.Navigate(moduleNavigationInformation.ModuleName, moduleNavigationInformation.Param, null, false);

            return NavigationRequestResult.Success;
        }

        private void OpenHelp()
        {
            try
            {
                // Both a false result and an exception show the same error dialog, and only the
                // exception is logged.
                var isHelpOpen = _openHelpService.TryOpenHelp();

                if (!isHelpOpen)
                {
                    MessageBoxService.Show(StringResources.UserManual_OpenFailure, StringResources.Application_Dialog_Error, MessageBoxButton.OK);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while opening help.");
                MessageBoxService.Show(StringResources.UserManual_OpenFailure, StringResources.Application_Dialog_Error, MessageBoxButton.OK);
            }
        }

        private Task<NavigationRequestResult> NavigateToModuleAsync(ModuleNavigationInformationModel moduleNavigationInformation, CancellationToken cancellationToken)
        {
            var navigationRequestResult = NavigateToModule(moduleNavigationInformation);

            // Results other than Success mean no Navigated event will complete the request, so
            // they return an already completed task.
            if (navigationRequestResult != NavigationRequestResult.Success)
            {
                return Task.FromResult(navigationRequestResult);
            }

            _navigateToModuleTcs = new TaskCompletionSource<NavigationRequestResult>(cancellationToken);

            return _navigateToModuleTcs.Task;
        }

        private void GetAndInitializeMenuItems()
        {
            // Bottom-bar items that are BottomBarNavigationItemModel are treated as
            // CommandItemModel and wired to navigate to the module named by their Id.
            HamburgerMenuBottomBarItems = _menuItemsService.GetBottomBarItems().ToObservableCollection();

            var commandBottomBarItems = HamburgerMenuBottomBarItems?.Where(item => item is BottomBarNavigationItemModel).Cast<CommandItemModel>() ?? Array.Empty<CommandItemModel>();

            foreach (var commandBottomBarItem in commandBottomBarItems)
            {
                if (commandBottomBarItem != null)
                {
                    commandBottomBarItem.Command = NavigateToModuleCommand;
                    commandBottomBarItem.CommandParameter = new ModuleNavigationInformationModel
                    {
                        ModuleName = commandBottomBarItem.Id
                    };
                }
            }

            var menuItems = _menuItemsService.GetMenuItems().ToObservableCollection();

            // Top-level navigation items and the items of every sub menu are combined into one
            // set. Union removes an item listed twice, so it is wired only once.
            var commandMenuItems = menuItems?.Where(item => item is NavigationItemModel).Cast<CommandItemModel>() ?? Array.Empty<CommandItemModel>();
            var nestedSubMenuItems = menuItems?.Where(item => item is SubMenuItemModel).Cast<SubMenuItemModel>().SelectMany(item => item?.Items) ?? Array.Empty<SubMenuNavigationItemModel>();

            var commandItems = commandMenuItems.Union(nestedSubMenuItems);

            foreach (var commandItem in commandItems)
            {
                if (commandItem != null)
                {
                    commandItem.Command = NavigateToModuleCommand;
                    commandItem.CommandParameter = new ModuleNavigationInformationModel
                    {
                        ModuleName = commandItem.Id
                    };
                }
            }

            // Only selectable items take part in the highlighting done by
            // OnNavigationFrameNavigated.
            var selectableCommandItems = commandItems.Where(item => item is SelectableItemModel).Cast<SelectableItemModel>();

            _selectableMenuItems.AddRange(selectableCommandItems);

            // The Messages button is exposed only when it is a badge item. Otherwise
            // MessagingNotificationButton stays null.
            var messagingNotificationButton = HamburgerMenuBottomBarItems?.FirstOrDefault(item => item?.Id == ModuleNames.Messages);

            if (messagingNotificationButton is BadgeBottomBarNavigationItemModel bageBottomBarNavigationItemModel)
            {
                MessagingNotificationButton = bageBottomBarNavigationItemModel;
            }

            // Assigned after the loop above, so the help button opens help even if it was also
            // wired for navigation.
            var helpButton = HamburgerMenuBottomBarItems?.FirstOrDefault(x => x?.Id == ModuleNames.Help);

            if (helpButton is CommandItemModel commandHelpButton)
            {
                commandHelpButton.Command = ShowHelpCommand;
            }

            // Published last, after every item has its command.
            HamburgerMenuItems = menuItems;
        }

        private void InitializeMessageHubInfrastructure()
        {
            var moduleKey = ModuleNames.Messages;

            // The message hub scope is created eagerly, not on navigation, so its view model can
            // run in the background from startup. A second call would throw on the duplicate key.
            var lts = _typeResolverService.CreateLifetimeScope(moduleKey);

            _modulesLifetimeScopes.Add(moduleKey, lts);

            var sessionInfoViewModel = lts.Resolve<IMessageHubViewModel>();

            if (sessionInfoViewModel != null)
            {
                // Gives the hub access back to this view model for navigation and for the
                // notification badge.
                sessionInfoViewModel.NavigateToModuleProviderService = this;
                sessionInfoViewModel.MessagingNotificationButtonProviderService = this;

                if (sessionInfoViewModel is IProvideViewModelInitialization initializeMessageHubInformationModule)
                {
                    initializeMessageHubInformationModule.Initialize(true);
                }
            }

        }

        private void InitializeDataExchangePresetInfrastructure()
        {
            var moduleKey = ModuleNames.DataExchangeConfiguration;

            var lts = _typeResolverService.CreateLifetimeScope(moduleKey);

            _modulesLifetimeScopes.Add(moduleKey, lts);

            // The view model is linked to this menu manager even without execute permission, so it
            // can still add or remove menu items later.
            var dataExchangePresetListViewModel = lts.Resolve<IDataExchangePresetListViewModel>();

            dataExchangePresetListViewModel.MainMenuManagerProviderService = this;

            if (!_verifyAccessPermissionService.HasPermission(DataExchangePermissions.ExecuteDataExchange))
            {
                return;
            }

            // Only presets with a favorite timestamp are shown, oldest first, so they are added to
            // the menu in that order.
            var manualFavorites = _loadDataExchangePresetListService.Load()
                .Where(p => p.FavoriteTimeStamp.HasValue)
                .OrderBy(p => p.FavoriteTimeStamp)
                .Select(p =>
                    new DataExchangePresetListViewItemModel(
                        p, null));

            // The icon is converted once, and all favorite items share the same image source.
            var execPresetIconBitmap = IconResources.Data_Exchange_Play;
            var converter = new BitmapToBitmapImageConverter();
            var imageSource = (ImageSource)converter.Convert(execPresetIconBitmap, typeof(ImageSource), default, System.Globalization.CultureInfo.InvariantCulture);

            foreach (var preset in manualFavorites)
            {
                // The Id is the preset Id as a string. RemoveMenuItemFromMainMenu matches
                // data-exchange items by this Id.
                var dataExchangeItemModel = new DataExchangeNavigationItemModel(preset)
                {
                    Id = preset?.Id.ToString(),
                    Glyph = imageSource,
                    Command = dataExchangePresetListViewModel.ExecutePresetCommand,
                    CommandParameter = preset
                };

                AddMenuItemToMainMenu(dataExchangeItemModel);
            }
        }

        private void StartDeviceDetectionService()
        {
            try
            {
                // Handlers are attached before Start, so events raised during start-up are not
                // missed. On failure, discovery is stopped and the error only logged.
                _deviceDiscoveryService.DeviceConnected += OnExternalDeviceConnected;
                _deviceDiscoveryService.DeviceDisconnected += OnExternalDeviceDisconnected;
                _deviceDiscoveryService.DeviceInformationUpdated += OnExternalDeviceInformationUpdated;
                _deviceDiscoveryService.Start();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while starting device detection");
                _deviceDiscoveryService?.Stop();
            }
        }

        private void StopDeviceDetectionService()
        {
            try
            {
                // Handlers are detached before Stop, and any error is only logged so that Dispose
                // can continue.
                _deviceDiscoveryService.DeviceConnected -= OnExternalDeviceConnected;
                _deviceDiscoveryService.DeviceDisconnected -= OnExternalDeviceDisconnected;
                _deviceDiscoveryService.DeviceInformationUpdated -= OnExternalDeviceInformationUpdated;
                _deviceDiscoveryService.Stop();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while stopping device detection");
            }
        }

        private void OnExternalDeviceConnected(object sender, DeviceDiscoveryEventsArgs e)
        {
            // Discovery events may arrive on another thread, and the menu collections are bound to
            // the UI, so all three handlers run their work on the UI thread.
            WpfThreadHelper.InvokeOnUiThread(() => { CreateDeviceMenuItem(e?.DeviceInformation); });
        }

        private void OnExternalDeviceDisconnected(object sender, DeviceDiscoveryEventsArgs e)
        {
            WpfThreadHelper.InvokeOnUiThread(() => { RemoveDeviceMenuItem(e?.DeviceInformation); });
        }

        private void OnExternalDeviceInformationUpdated(object sender, DeviceDiscoveryEventsArgs e)
        {
            WpfThreadHelper.InvokeOnUiThread(() => { UpdateDeviceMenuItem(e?.DeviceInformation); });
        }

        private void CreateDeviceMenuItem(ConnectedDeviceInformation connectedDeviceInformation)
        {
            // A new Id per connection separates scopes even when the same device reconnects.
            var deviceInformationItemModel = new DeviceInformationItemModel
            {
                Id = Guid.NewGuid(),
                ConnectedDeviceInformation = connectedDeviceInformation,
                DeviceName = connectedDeviceInformation?.Name,
                ConnectionString = connectedDeviceInformation?.ConnectionString
            };

            // Each optional capability is copied only when the details object implements its
            // interface. Otherwise the property keeps its default.
            if (connectedDeviceInformation?.Details is IProvideManufacturerInformation manufacturerData)
            {
                deviceInformationItemModel.DeviceTypeCode = manufacturerData.DeviceType;
            }

            if (connectedDeviceInformation?.Details is IProvideSerialInformation serialData)
            {
                deviceInformationItemModel.Serial = serialData.Serial;
            }

            if (connectedDeviceInformation?.Details is IProvideStorageInformation storageInformation)
            {
                deviceInformationItemModel.MemoryUsed = (int)storageInformation.StorageLoadInPercent;
            }

            if (connectedDeviceInformation?.Details is IProvideDeviceSynchronizationCapabilities deviceSynchronizationCapabilities)
            {
                // Synchronization is allowed when any synchronization option is set, that is, when
                // the value is greater than zero.
                deviceInformationItemModel.IsSynchronizationAllowed = deviceSynchronizationCapabilities
                    .DeviceSynchronizationOptions > 0;
            }

            if (connectedDeviceInformation?.Details is IProvideConfigurationSourceInformation configurationSourceInformation)
            {
                deviceInformationItemModel.IsFromSameConfigurationSource =
                    configurationSourceInformation.IsFromSameConfigurationSource;

                deviceInformationItemModel.SynchronizationInformation =
                    configurationSourceInformation
                        .ConfigurationSourceVerificationMessage;
            }
            else
            {
                // Without configuration source information the device counts as coming from the
                // same source.
                deviceInformationItemModel.IsFromSameConfigurationSource = true;
            }

            if (connectedDeviceInformation?.Details is IProvideBatteryStatusInformation batteryStatusInformation)
            {
                deviceInformationItemModel.BatteryLoad = (int)batteryStatusInformation.BatteryLoadInPercent;
                deviceInformationItemModel.IsCharging = batteryStatusInformation.IsBatteryCharging;
                deviceInformationItemModel.IsPowerConnected = batteryStatusInformation.IsPowerConnected;
            }

            // Devices that are not IDevice pass an empty byte array to the converter.
            var imageBytes = Array.Empty<byte>();

            if (connectedDeviceInformation?.Details is IDevice device)
            {
                imageBytes = _deviceImageFactoryService.Get(device, IconImageSize.ImageSize64);
            }

            var converter = new ByteArrayToBitmapImageConverter();

            var imageSource = (ImageSource)converter.Convert(imageBytes, typeof(ImageSource), null, System.Globalization.CultureInfo.InvariantCulture);

            var deviceItemModel = _deviceNavigationItemModelCreationService.CreateDeviceNavigationItemModel(imageSource, deviceInformationItemModel, null);

            // The scope is registered under the same "ModuleName_Id" key that
            // OnNavigationFrameNavigating builds, because ModuleName below is deviceItemModel.Id.
            // Navigating to the device therefore reuses this scope and its view model.
            var key = $"{deviceItemModel.Id}_{deviceInformationItemModel.Id}";

            var lts = _typeResolverService.CreateLifetimeScope(key);

            _modulesLifetimeScopes.Add(key, lts);

            var connectedDeviceInformationViewModel = lts.Resolve<IConnectedDeviceInformationViewModel>();

            // The sync glyph runs the device view model's synchronization command.
            var deviceSynMenuItem = new DeviceSyncGlyphItemModel("Sync", deviceInformationItemModel)
            {
                Command = connectedDeviceInformationViewModel.SynchronizeDataCommand
            };

            deviceItemModel.RightContent = deviceSynMenuItem;

            (connectedDeviceInformationViewModel as IProvideViewModelInitialization)?.Initialize(deviceItemModel);

            // Param carries the item itself. OnNavigationFrameNavigating reads the device
            // information from it, and OnNavigationFrameNavigated uses it to tell apart items with
            // the same Id.
            deviceItemModel.Command = NavigateToModuleCommand;
            deviceItemModel.CommandParameter = new ModuleNavigationInformationModel
            {
                ModuleName = deviceItemModel.Id,
                Param = deviceItemModel
            };

            AddMenuItemToMainMenu(deviceItemModel);
        }

        private void RemoveDeviceMenuItem(ConnectedDeviceInformation connectedDeviceInformation)
        {
            // Matched by connection string. An unknown device is ignored.
            var menuItem = GetConnectedDeviceMenuItem(connectedDeviceInformation);

            CommandItemModel selectedCommand = null;

            if (menuItem == null)
            {
                return;
            }

            // If the removed device was selected, the first menu item is kept so the user can be
            // moved there after removal.
            if (menuItem.IsSelected)
            {
                selectedCommand = HamburgerMenuItems?.FirstOrDefault() as CommandItemModel;
            }

            if (menuItem.CommandParameter is ModuleNavigationInformationModel moduleInformation)
            {
                var viewModelInformation = (moduleInformation.Param as DeviceNavigationItemModel)?.Content as DeviceInformationItemModel;
                // Rebuilds the scope key used by CreateDeviceMenuItem. Any running synchronization
                // is cancelled before the scope is disposed.
                var key = $"{moduleInformation.ModuleName}_{viewModelInformation?.Id}";

                _modulesLifetimeScopes.TryGetValue(key, out var lts);

                var connectedDeviceInformationViewModel = lts?.Resolve<IConnectedDeviceInformationViewModel>();
                connectedDeviceInformationViewModel?.CancelRunningSynchronization();

                lts?.Dispose();
                _modulesLifetimeScopes.Remove(key);
            }

            RemoveMenuItemFromMainMenu(menuItem);

            // The sync glyph is disposed only after the item has left the menu.
            if (menuItem.RightContent is IDisposable rightContent)
            {
                (menuItem.RightContent as IDisposable)?.Dispose();
            }
           
            // Runs last so that the fallback navigation happens after the device item and its
            // scope are gone.
            if (selectedCommand?.Command?.CanExecute(selectedCommand.CommandParameter) == true)
            {
                selectedCommand.Command.Execute(selectedCommand.CommandParameter);
            }
        }

        private void UpdateDeviceMenuItem(ConnectedDeviceInformation connectedDeviceInformation)
        {
            var menuItem = GetConnectedDeviceMenuItem(connectedDeviceInformation);

            // A missing item, or content that is not device information, leaves the menu
            // unchanged.
            var deviceInformation = (menuItem)?.Content as DeviceInformationItemModel;

            if (deviceInformation == null)
            {
                return;
            }

            deviceInformation.ConnectedDeviceInformation = connectedDeviceInformation;

            // The name is written only when it differs from the new one.
            if ((string)deviceInformation.DeviceName != connectedDeviceInformation?.Name)
            {
                deviceInformation.DeviceName = connectedDeviceInformation?.Name;
            }

            if (connectedDeviceInformation?.Details is IProvideStorageInformation storageInformation)
            {
                deviceInformation.MemoryUsed = (int)storageInformation.StorageLoadInPercent;
            }

            if (connectedDeviceInformation?.Details is IProvideBatteryStatusInformation batteryStatusInformation)
            {
                deviceInformation.BatteryLoad = (int)batteryStatusInformation.BatteryLoadInPercent;
                deviceInformation.IsCharging = batteryStatusInformation.IsBatteryCharging;
                deviceInformation.IsPowerConnected = batteryStatusInformation.IsPowerConnected;
            }

            // When synchronization is allowed, missing configuration source information counts as
            // a different source. When it is not allowed, the flag is always true.
            // CreateDeviceMenuItem instead defaults to true whenever the information is missing.
            if (deviceInformation.IsSynchronizationAllowed)
            {
                if (connectedDeviceInformation?.Details is IProvideConfigurationSourceInformation configurationSourceInformation)
                {
                    deviceInformation.IsFromSameConfigurationSource = configurationSourceInformation
                        .IsFromSameConfigurationSource;
                }
                else
                {
                    deviceInformation.IsFromSameConfigurationSource = false;
                }
            }
            else
            {
                deviceInformation.IsFromSameConfigurationSource = true;
            }

            // Makes WPF query CanExecute again, so commands such as synchronization reflect the
            // new state.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        private DeviceNavigationItemModel GetConnectedDeviceMenuItem(ConnectedDeviceInformation connectedDeviceInformation)
        {
            if (connectedDeviceInformation == null)
            {
                return null;
            }

            var deviceMenuItems = DeviceMenuItems;

            if (deviceMenuItems == null)
            {
                return null;
            }

            // Returns the first item whose device information or synchronization progress content
            // has the same connection string, ignoring case.
            var menuItem = deviceMenuItems.FirstOrDefault(dni =>
            {
                if ((dni)?.Content is DeviceInformationItemModel deviceInformation)
                {
                    return string.Equals(deviceInformation.ConnectionString,
                        connectedDeviceInformation.ConnectionString, StringComparison.InvariantCultureIgnoreCase);
                }

                if ((dni)?.Content is SubSynchronizationProgressItemModel
                    subSynchronizationProgress)
                {
                    return string.Equals(subSynchronizationProgress.ConnectionString,
                        connectedDeviceInformation.ConnectionString, StringComparison.InvariantCultureIgnoreCase);
                }

                return false;
            });

            return menuItem;
        }

        /// <summary>
        /// <see cref="IProvideMainMenuItemService.AddMenuItemToMainMenu(IHamburgerMenuItemViewModel)"/>
        /// </summary>
        public void AddMenuItemToMainMenu(IHamburgerMenuItemViewModel itemModel)
        {
            // Device and data-exchange items go to their own lists. All other items are added to
            // HamburgerMenuItems directly.
            if (itemModel is DeviceNavigationItemModel deviceNavigationItemModel)
            {
                DeviceMenuItems = (DeviceMenuItems?.Union(new[] { deviceNavigationItemModel }) ?? Array.Empty<DeviceNavigationItemModel>());
            }
            else if(itemModel is DataExchangeNavigationItemModel dataExchangeNavigationItemModel)
            {
                DataExchangeMenuItems = (DataExchangeMenuItems?.Union(new[] { dataExchangeNavigationItemModel }) ??
                                 Array.Empty<DataExchangeNavigationItemModel>());
            }
            else
            {
                HamburgerMenuItems = (HamburgerMenuItems?.Union(new[] { itemModel }) ?? Array.Empty<IHamburgerMenuItemViewModel>());
            }

            // Device and data-exchange items are removed from the menu and appended again from
            // their lists. The order is always other items, then devices, then data exchange.
            // Example: [Patients, DevA, Preset1] plus DevB gives [Patients, DevA, DevB, Preset1].
            HamburgerMenuItems = HamburgerMenuItems?.Where(item => !(item is DeviceNavigationItemModel) && !(item is DataExchangeNavigationItemModel)).Union(DeviceMenuItems).Union(DataExchangeMenuItems);

            // Registered so that navigation can highlight the item.
            if (itemModel is SelectableItemModel selectableItemModel)
            {
                _selectableMenuItems.Add(selectableItemModel);
            }

            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// <see cref="IProvideMainMenuItemService.RemoveMenuItemFromMainMenu(IHamburgerMenuItemViewModel)"/>
        /// </summary>
        public void RemoveMenuItemFromMainMenu(IHamburgerMenuItemViewModel itemModel)
        {
            if (itemModel is DeviceNavigationItemModel deviceNavigationItemModel)
            {
                DeviceMenuItems = DeviceMenuItems?.Except(new[] { deviceNavigationItemModel }) ?? Array.Empty<DeviceNavigationItemModel>();
            }
            else if (itemModel is DataExchangeNavigationItemModel dataExchangeNavigationItemModel)
            {
                // Data-exchange items are matched by Id, so a different instance with the same Id
                // removes the listed one.
                var removeMenuItem = DataExchangeMenuItems?.FirstOrDefault(item => item.Id == itemModel.Id);

                DataExchangeMenuItems = DataExchangeMenuItems?.Except(new[] { removeMenuItem }) ?? Array.Empty<DataExchangeNavigationItemModel>();
            }
            else
            {
                HamburgerMenuItems = HamburgerMenuItems?.Except(new[] { itemModel }) ?? Array.Empty<IHamburgerMenuItemViewModel>();
            }

            // Rebuilds the menu in the same order as AddMenuItemToMainMenu, so the removed item is
            // gone from the visible menu too.
            HamburgerMenuItems = HamburgerMenuItems?.Where(item => !(item is DeviceNavigationItemModel) && !(item is DataExchangeNavigationItemModel)).Union(DeviceMenuItems).Union(DataExchangeMenuItems);

            if (itemModel is SelectableItemModel selectableItemModel)
            {
                _selectableMenuItems.Remove(selectableItemModel);
            }

            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        private void StartPostPrepareTrackingSystemUsage()
        {
            var trackingSystemToUse = Guid.Empty;

            try
            {
                // Without a configured tracking system the factory default id is used. The service
                // is resolved by that id, and if none is registered the step is skipped silently.
                trackingSystemToUse = _loadTrackSystemConfigurationService.Load().TrackingSystemConfigurationId ??
                                      Signatures.FactoryDefaultSettings;

                if (!_typeResolverService.IsResolvable<IPrepareTrackingSystemUsageService>(trackingSystemToUse))
                {
                    return;
                }

                var prepareTrackingSystemUsageService = _typeResolverService.Resolve<IPrepareTrackingSystemUsageService>(trackingSystemToUse);

                if (prepareTrackingSystemUsageService == null)
                {
                    return;
                }

                var result = prepareTrackingSystemUsageService.TryPostPrepare(trackingSystemToUse);

                if (!result)
                {
                    // A false result is only logged. Only an exception shows a message to the
                    // user.
                    _logger.Error($"Tracking system \"{trackingSystemToUse}\" has not been setup successfully");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while setting up tracking system \"{trackingSystemToUse}\"");
                MessageBoxService.Show(StringResources.TrackingSystemPreperation_Failed, StringResources.Application_Dialog_Error, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// bool return if a application close operation should be stopped due missing administrative user account
        /// </summary>
        public bool ShallStopCloseApplicationDueToMissingAdministrativeUser()
        {
            try
            {
                // Uses the configured tracking system's service if one is registered, and the
                // factory default service otherwise.
                var trackingSystemToUse = _loadTrackSystemConfigurationService.Load().TrackingSystemConfigurationId ??
                                          Signatures.FactoryDefaultSettings;

                if (!_typeResolverService.IsResolvable<IVerifyActiveAdministrativeUserAccountService>(
                    trackingSystemToUse))
                {
                    trackingSystemToUse = Signatures.FactoryDefaultSettings;
                }

                var verifyActiveAdministrativeUserAccountService =
                    _typeResolverService.Resolve<IVerifyActiveAdministrativeUserAccountService>(trackingSystemToUse);

                var anyAdministrativeUserAccountActive =
                    verifyActiveAdministrativeUserAccountService.IsAnyAdministrativeUserAccountActive();

                if (!anyAdministrativeUserAccountActive)
                {
                    var result =
                        MessageBoxService.Show(StringResources.CloseApplicationNotificationNoAdministrativeUsers_Failed,
                            StringResources.FriendlyReminder_DialogTitle,
                            MessageBoxButton.YesNo);

                    // Yes means the user wants to stop closing. No, or any administrative account
                    // being active, lets closing continue.
                    if (result == MessageBoxResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The failure is rethrown, so the caller decides whether closing proceeds.
                _logger.Error(ex, $"Failure while checking if administrative user account is available.");
                throw;
            }
        }

        /// <summary>
        /// Returns true whenever backup handling should continue. That is the case for every
        /// tracking system other than PRISARIA UK, when the check fails, and when unsent tests exist,
        /// after a reminder. It returns false only for PRISARIA UK with no tests left.
        /// </summary>
        private bool AnyNotExportedPrisariaUkTestAvailable()
        {
            try
            {
                var currentTrackingSystem = _loadTrackSystemConfigurationService.Load();

                if (currentTrackingSystem.TrackingSystemConfigurationId == Signatures.TrackingSystemPrisariaUk)
                {
                    var serviceResult = _isAnyAudiologyTestAvailableVerificationService.IsAnyAudiologyTestAvailable();

                    // A null or failed result lets backup handling continue without a reminder.
                    if (serviceResult?.IsOperationSuccessful != true)
                    {
                        return true;
                    }

                    // Entity true means tests are still available, so the user is reminded before
                    // continuing.
                    if (serviceResult.Entity)
                    {
                        MessageBoxService.Show(
                            $"{StringResources.NHSPUK_InformAboutUnsendData_Text1}{Environment.NewLine}{StringResources.NHSPUK_InformAboutUnsendData_Text2}",
                            StringResources.FriendlyReminder_DialogTitle,
                            MessageBoxButton.OK);

                        return true;
                    }
                }
                else
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failure while checking if any audiology test is available.");
                throw;
            }
        }

        public bool ContinueAfterDataStoresBackup()
        {
            try
            {
                // Runs before the backup setting is checked, so the reminder can appear even when
                // backup is inactive.
                var loadTestsAvailable = AnyNotExportedPrisariaUkTestAvailable();

                var standaloneBackupConfiguration = _dataStoreBackupConfigurationLoadService.Load();

                if (standaloneBackupConfiguration.IsBackupActive)
                {
                    // With backup active but no tests left for that tracking system, the method
                    // returns true without a backup.
                    if (!loadTestsAvailable)
                    {
                        return true;
                    }

                    // Without confirmation the backup starts at once. Answering No falls through
                    // to the final true.
                    var result = MessageBoxResult.Yes;

                    if (standaloneBackupConfiguration.ConfirmStartBackup)
                    {
                        result = MessageBoxService.Show(StringResources.DataStoreBackup_BackupNowQuestion,
                            StringResources.DataStoreBackup_DialogTitle, MessageBoxButton.YesNo);
                    }

                    if (result == MessageBoxResult.Yes)
                    {
                        var backupResult = _localDataStoreBackupService.TryBackup();

                        if (backupResult)
                        {
                            MessageBoxService.Show(StringResources.DataStoreBackup_Successfully);
                            return true;
                        }
                        else
                        {
                            // After a failed backup the user's Yes or No becomes the result, so No
                            // returns false.
                            var dialogResult = MessageBoxService.Show(StringResources.DataStoreBackup_Failed, null, MessageBoxButton.YesNo);
                            return dialogResult == MessageBoxResult.Yes;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while backing up data stores.");
                throw;
            }

            // Reached when backup is inactive or the user declines it.
            return true;
        }

        private void RunApplicationLevelMaintenance()
        {
            // Maintenance runs on the thread pool. Failures are logged, shown in a message box on
            // the UI thread, and never thrown to Initialize.
            var maintenanceTask = Task.Run(async() =>
                {
                    try
                    {
                        await _runMaintenanceJobsService.RunApplicationMaintenanceAsync(false, CancellationToken.None);
                    }
                    catch (Exception err)
                    {
                        _logger.Error(err, "There was an error while execution application maintenance (high level) jobs.");

                        var applicationTitle = _applicationSystemInformationService.Get().ApplicationTitle;
                        var msgText = string.Format(
                            StringResources.MainViewModel_RunApplicationLevelMaintenance_Exception_MessageBox_Text,
                            applicationTitle, Environment.NewLine, Environment.NewLine);

                        WpfThreadHelper.InvokeOnUiThread(() =>
                        {
                            MessageBoxService.Show(msgText, applicationTitle);
                        });
                    }
                });

            // The caller waits, polling every 100 ms, until the task ends, so Initialize continues
            // only after maintenance has finished or failed.
            while (!maintenanceTask.IsCompleted)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
            // Cleanup is done here, so the garbage collector is told not to finalize this object.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool isDisposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (isDisposing)
            {
                try
                {
                    // Running synchronizations on connected-device scopes are cancelled first,
                    // while the scopes can still resolve their view models. PrepareLogoff disposes
                    // them afterwards.
                    var serviceProviders = _modulesLifetimeScopes.Where(kvp =>
                            kvp.Key?.StartsWith(ModuleNames.ConnectedDevice) == true)
                        .Select(kvp => kvp.Value);

                    foreach (var serviceProvider in serviceProviders)
                    {
                        var connectedDeviceInformationViewModel = serviceProvider?.Resolve<IConnectedDeviceInformationViewModel>();
 
                        connectedDeviceInformationViewModel?.CancelRunningSynchronization();
                    }

                    PrepareLogoff();
                    // Discovery stops after the scopes are released.
                    StopDeviceDetectionService();
                }
                catch (Exception ex)
                {
                    // Errors are not rethrown. A data store recovery is recommended instead.
                    _logger.Error(ex, $"Error in {nameof(MainViewModel)}'s Dispose. This exception is swallowed but check for more information in inner exceptions.");
                    _dataStoreRecoveryInformationService.RecommendRecovery();
                }

                // Set even after a failure, so a second Dispose call does nothing.
                _isDisposed = true;
            }
        }

        #endregion

    }
}
