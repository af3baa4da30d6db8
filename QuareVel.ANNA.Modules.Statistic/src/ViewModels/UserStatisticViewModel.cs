/*
 * Builds per-user ABR screening statistics for a chosen period, and keeps a customizable screen
 * layout that is stored in system configuration. InitializeAsync sets the layout setting name and
 * takes a one-time snapshot of the factory form and grid layouts. It then reapplies any stored
 * customization, loads the period configuration and builds the statistic through
 * CreateExaminerStatisticAsync, which the Create command also reruns. The layout commands share
 * the IsLayoutCustomization flag: Start sets it, while the save, cancel and reset paths restore or
 * persist layout buffers and then clear it. Cancel and Reset fall back on the factory snapshots,
 * so they depend on InitializeAsync having run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Statistic.Models;
using QuareVel.ANNA.Modules.Statistic.Models.UserStatistic;
using QuareVel.ANNA.Modules.Statistic.Resources;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto.Statistics;
using QuareVel.Logger.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.Statistics;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserManagement.Contracts.Services;
using ModelResources = QuareVel.ModelResources;

namespace QuareVel.ANNA.Modules.Statistic.ViewModels
{
    /// <summary>
    /// View model for the user statistic page.
    /// </summary>
        internal class UserStatisticViewModel : ViewModelBase, IUserStatisticViewModel, IProvideAsyncViewModelInitialization
    {
        #region Members

        /// <summary>
        /// Created from Constants.LoggerName in the constructor; it records failures from
        /// initialization, statistic creation and layout saving.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IProvideUserStatisticsService _userStatisticService;
        private readonly ILoadConfigurationService<UserStatisticConfiguration> _userStatisticConfigurationLoadService;
        private readonly ILoadUserListService _userLoadService;
        private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        private readonly ILoadSystemConfigurationService<UiLayoutConfiguration> _layoutConfigurationLoadService;
        private readonly ISaveSystemConfigurationService<UiLayoutConfiguration> _layoutConfigurationSaveService;

        /// <summary>
        /// Keeps the factory layouts from being captured twice. A second InitializeAsync would
        /// otherwise snapshot the already restored customized layout as if it were the factory
        /// default.
        /// </summary>
        private bool _isLayoutInitialized;

        /// <summary>
        /// Form layout captured before any stored customization is applied. It is the fallback for
        /// Cancel and Reset, and it stays null when no layout service is available.
        /// </summary>
        private byte[] _uiFactoryFormLayout;
        /// <summary>
        /// Grid layout captured at the same moment as the form layout, with the same fallback role.
        /// </summary>
        private byte[] _uiUserGridLayout;
        /// <summary>
        /// Last loaded or saved layout configuration. It may be null after loading, and SaveAsync
        /// and ResetLayoutCustomization create it on demand.
        /// </summary>
        private UiLayoutConfiguration _uiLayoutConfiguration;
        /// <summary>
        /// Replaced by a new source each time SaveChanges runs; its token is passed to SaveAsync.
        /// </summary>
        private System.Threading.CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Each command is created on first access and then cached, so the view always binds to the
        /// same instance.
        /// </summary>
        private ICommand _createCommand;
        private ICommand _saveChangesCommand;
        private ICommand _cancelChangesCommand;
        private ICommand _startLayoutCustomizationCommand;
        private ICommand _resetLayoutCustomizationCommand;

        #endregion

        #region Services

        /// <summary>
        /// Resolved from the view model base on every access; the message box is used only to
        /// report a failed statistic creation.
        /// </summary>
        public IMessageBoxService MessageBoxService
        {
            get { return GetService<IMessageBoxService>(); }
        }

        /// <summary>
        /// Taken once from the system capabilities in the constructor.
        /// </summary>
        public bool RibbonControlIsSimplified { get; }

        /// <summary>
        /// May resolve to null, which is why every call on it below goes through the
        /// null-conditional operator; the layout work is then skipped.
        /// </summary>
        public ILayoutControlSaveRestoreService LayoutControlSaveRestoreService
        {
            get { return GetService<ILayoutControlSaveRestoreService>(); }
        }

        public IGridControlSaveRestoreService UserGridControlSaveRestoreService
        {
            // Resolved under the key "UserGrid", so only the grid service registered with that key
            // is used for the user grid layout.
            get { return GetService<IGridControlSaveRestoreService>("UserGrid"); }
        }

        #endregion

        #region Composition properties

        /// <summary>
        /// Is layout customization pending?
        /// </summary>
        public bool IsLayoutCustomization
        {
            // While true, Save, Cancel and Reset are enabled and Start is disabled.
            get { return GetProperty(() => IsLayoutCustomization); }
            set { SetProperty(() => IsLayoutCustomization, value); }
        }

        /// <summary>
        /// Save the master list layout, too?
        /// </summary>
        public bool SaveMasterListLayout
        {
            // Read by SaveAsync: when true the grid layout is stored, and when false any stored
            // grid layout is cleared.
            get { return GetProperty(() => SaveMasterListLayout); }
            set { SetProperty(() => SaveMasterListLayout, value); }
        }

        public virtual string UiLayoutConfigurationSettingName
        {
            // Key for the stored layout. If nothing sets it before InitializeAsync, it becomes the
            // runtime type name, so a derived type gets its own key.
            get { return GetProperty(() => UiLayoutConfigurationSettingName); }
            set { SetProperty(() => UiLayoutConfigurationSettingName, value); }
        }

        public bool IsBusy
        {
            get { return GetProperty(() => IsBusy); }
            set { SetProperty(() => IsBusy, value); }
        }

        public CultureInfo SystemCulture
        {
            // Uses the culture installed with the operating system, not the current thread
            // culture.
            get { return CultureInfo.InstalledUICulture; }
        }

        public IEnumerable<BindableNameValueObject<string, StatisticPeriodType>> StatisticPeriodTypes
        {
            // Filled in InitializeAsync with four period choices: last 7 days, last 30 days, this
            // year and custom.
            get { return GetProperty(() => StatisticPeriodTypes); }
            private set { SetProperty(() => StatisticPeriodTypes, value); }
        }

        public UserStatisticConfigurationInformationViewItemModel StatisticConfiguration
        {
            // Null until InitializeAsync has run, and the Create command stays unavailable until
            // then.
            get { return GetProperty(() => StatisticConfiguration); }
            set { SetProperty(() => StatisticConfiguration, value); }
        }

        public DtoUserTestStatistic UserStatistic
        {
            // Raw result of the most recent statistic request.
            get { return GetProperty(() => UserStatistic); }
            private set { SetProperty(() => UserStatistic, value); }
        }


        public OverallTestTypeStatisticViewItemModel AbrScreenings
        {
            // Totals across all returned rows, rebuilt on each statistic creation.
            get { return GetProperty(() => AbrScreenings); }
            private set { SetProperty(() => AbrScreenings, value); }
        }

        public IEnumerable<SingleUserStatisticViewItemModel> Users
        {
            // Holds one entry per loaded user, including users with no statistic rows.
            get { return GetProperty(() => Users); }
            private set { SetProperty(() => Users, value); }
        }

        public SingleUserStatisticViewItemModel CurrentUser
        {
            get { return GetProperty(() => CurrentUser); }
            // Must be non-null for layout customization to start.
            set { SetProperty(() => CurrentUser, value); }
        }

        public int UserFocusedRowHandle
        {
            get { return GetProperty(() => UserFocusedRowHandle); }
            // Set to 0 after every build, so the first row gets focus.
            set { SetProperty(() => UserFocusedRowHandle, value); }
        }

        public string SearchUserString
        {
            get { return GetProperty(() => SearchUserString); }
            set { SetProperty(() => SearchUserString, value); }
        }

        #endregion

        #region Commands

        public ICommand CreateCommand
        {
            // Enabled only when a configuration exists and its Error text is empty.
            get { return _createCommand ?? (_createCommand = new DelegateCommand(CreateExaminerStatistics, IsCreateExaminerStatisticsAvailable)); }
        }

        public ICommand SaveChangesCommand
        {
            get { return _saveChangesCommand ?? (_saveChangesCommand = new DelegateCommand(SaveChanges, IsSaveChangesAvailable)); }
        }

        public ICommand CancelChangesCommand
        {
            get { return _cancelChangesCommand ?? (_cancelChangesCommand = new DelegateCommand(CancelChanges, IsCancelChangesAvailable)); }
        }

        public ICommand StartLayoutCustomizationCommand
        {
            get { return _startLayoutCustomizationCommand ?? (_startLayoutCustomizationCommand = new DelegateCommand(StartLayoutCustomization, IsStartLayoutCustomizationAvailable)); }
        }

        public ICommand ResetLayoutCustomizationCommand
        {
            get { return _resetLayoutCustomizationCommand ?? (_resetLayoutCustomizationCommand = new DelegateCommand(ResetLayoutCustomization, IsResetLayoutCustomizationAvailable)); }
        }

        #endregion

        #region Permissions

        /// <summary>
        /// User must have this permission to save to the database.
        /// </summary>
        private Guid? UserSavePermission
        {
            // The nullable type lets UserHasSavePermission treat a missing permission as allowed.
            get { return PatientManagementPermissions.ViewStatistics; }
        }

        /// <summary>
        /// Is saving allowed for this user?
        /// </summary>
        public bool UserHasSavePermission
        {
            get
            {
                // With no permission Guid the answer is true; otherwise the permission service
                // decides.
                return UserSavePermission.HasValue ? _verifyAccessPermissionService.HasPermission(UserSavePermission.Value) : true;
            }
        }

        /// <summary>
        /// Is layout customization allowed for this user?
        /// </summary>
        public bool UserHasLayoutCustomizationPermission
        {
            // Gates the Start, Save and Cancel layout commands.
            get { return _verifyAccessPermissionService.HasPermission(SystemConfigurationPermissions.EditConfigurationLayout); }
        }

        #endregion

        #region Constraction and Inizialization

        /// <summary>
        /// Every dependency is checked and throws ArgumentNullException when null. The system
        /// information service is only used here and is not kept.
        /// </summary>
        public UserStatisticViewModel(ILogFactoryService logFactoryService,
                                          IProvideUserStatisticsService userStatisticService,
                                          ILoadConfigurationService<UserStatisticConfiguration> userStatisticConfigurationLoadService,
                                          ILoadUserListService userLoadService,
                                          IProvideDateTimeInformation dateTimeInformationService,
                                          IVerifyAccessPermissionService verifyAccessPermissionService,
                                          IApplicationSystemInformationService applicationSystemInformationService,
                                          ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
                                          ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService)
        {
            if (applicationSystemInformationService is null)
            {
                throw new ArgumentNullException(nameof(applicationSystemInformationService));
            }

            if (logFactoryService is null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _userStatisticService = userStatisticService ?? throw new ArgumentNullException("userStatisticService");
            _userStatisticConfigurationLoadService = userStatisticConfigurationLoadService ?? throw new ArgumentNullException("userStatisticConfigurationLoadService");
            _userLoadService = userLoadService ?? throw new ArgumentNullException("userLoadService");
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException("dateTimeInformationService");
            _verifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException("verifyAccessPermissionService");
            _layoutConfigurationLoadService = layoutConfigurationLoadService ?? throw new ArgumentNullException("layoutConfigurationLoadService");
            _layoutConfigurationSaveService = layoutConfigurationSaveService ?? throw new ArgumentNullException("layoutConfigurationSaveService");

            _logger = logFactoryService.Create(Constants.LoggerName);

            // When the capabilities object is null, the whole expression falls back to true, so
            // the simplified ribbon is used.
            RibbonControlIsSimplified = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.UseSimplifiedRibbon ?? true;
        }

        /// <summary>
        /// The order matters: customization mode is cleared first, then the factory layouts are
        /// snapshotted before any stored layout is restored, so the snapshots really are the
        /// defaults. Exceptions are logged and rethrown so the caller still sees the failure.
        /// </summary>
        public async Task InitializeAsync(object parameter, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                if (UiLayoutConfigurationSettingName == null)
                {
                    UiLayoutConfigurationSettingName = GetType().Name;
                }

                // Initialize the layout using the factory defaults
                FinalizeLayoutCustomization();

                // Grab factory layouts
                if (_isLayoutInitialized == false)
                {
                    // A missing service leaves the buffer null, and Cancel and Reset then skip
                    // that layout.
                    _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();
                    _uiUserGridLayout = UserGridControlSaveRestoreService?.SaveLayoutToBuffer();
                    _isLayoutInitialized = true;
                }

                // Load the layout settings from the configuration file
                _uiLayoutConfiguration = await _layoutConfigurationLoadService.LoadAsync(Signatures.ComponentCoreServices, UiLayoutConfigurationSettingName, cancellationToken);

                // Re-apply customized layout, if we have
                if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
                {
                    // The Any() check treats an empty buffer like a missing one, so only non-empty
                    // stored layouts are reapplied.
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
                }

                // The grid layout is checked separately, so a stored form layout can be applied
                // while the grid keeps its factory state.
                if (_uiLayoutConfiguration?.CustomizedGridLayout?.Any() == true)
                {
                    UserGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedGridLayout);
                }

                // Load the user statistic configuration
                var userStatisticConfiguration = _userStatisticConfigurationLoadService.Load();
                StatisticPeriodTypes = new List<BindableNameValueObject<string, StatisticPeriodType>>
                                         {
                                             new BindableNameValueObject<string, StatisticPeriodType>(StringResources.StatisticPeriodType_7Days, StatisticPeriodType.Last7Days),
                                             new BindableNameValueObject<string, StatisticPeriodType>(StringResources.StatisticPeriodType_30Days, StatisticPeriodType.Last30Days),
                                             new BindableNameValueObject<string, StatisticPeriodType>(StringResources.StatisticPeriodType_ThisYear, StatisticPeriodType.ThisYear),
                                             new BindableNameValueObject<string, StatisticPeriodType>(StringResources.StatisticPeriodType_Custom, StatisticPeriodType.Custom)
                                         };
                // StartDate and EndDate values that are still null here are filled by
                // CreateExaminerStatisticAsync with MinDate and EndOfToday.
                StatisticConfiguration = new UserStatisticConfigurationInformationViewItemModel(_dateTimeInformationService, userStatisticConfiguration.Period, null, null);

                // The first statistic is built with the caller's token, so initialization can be
                // cancelled during loading.
                await CreateExaminerStatisticAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while initializing ViewModel for user statistics.");
                throw;
            }
        }


        #endregion

        #region Create Examiner Statistics

        /// <summary>
        /// Is "Create" available?
        /// </summary>
        private bool IsCreateExaminerStatisticsAvailable()
        {
            // Any validation message on the configuration blocks creation.
            return StatisticConfiguration != null && string.IsNullOrEmpty(StatisticConfiguration.Error);
        }


        /// <summary>
        /// As an async void command handler, it catches every exception itself, logs it and shows a
        /// message box. Commit runs only after a successful build.
        /// </summary>
        private async void CreateExaminerStatistics()
        {
            try
            {
                await CreateExaminerStatisticAsync(System.Threading.CancellationToken.None);
                StatisticConfiguration.Commit();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while creating statistic");
                MessageBoxService.Show(StringResources.UserStatisticViewModel_ErrorMessage_StatisticCreation, StringResources.UserStatisticViewModel_MessageBoxTitle_StatisticCreationError, MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// Loads the users, requests their statistic in one call, fills the overall totals and the
        /// per-user rows, and then focuses the first row.
        /// </summary>
        private async Task CreateExaminerStatisticAsync(System.Threading.CancellationToken cancellationToken)
        {
            // A null start widens the range back to the earliest date the service knows. A null
            // end stops the range at the end of today.
            StatisticConfiguration.StartDate.Value ??= _dateTimeInformationService.MinDate;
            StatisticConfiguration.EndDate.Value ??= _dateTimeInformationService.EndOfToday;

            // Materialized once because the list is enumerated twice: once for the IDs and once
            // for the per-user rows.
            var availableUsers = (await _userLoadService.LoadAsync(true, cancellationToken)).ToList();

            // One request covers every loaded user ID for the chosen range, limited to
            // AbrScreening.
            var dtoStatistic = await _userStatisticService.GetStatisticAsync(availableUsers.Select(u => u.Id).ToList(), StatisticConfiguration.StartDate.Value, StatisticConfiguration.EndDate.Value, new List<TestType>() { TestType.AbrScreening }, cancellationToken);
            UserStatistic = dtoStatistic;
            // Statistics were requested only for AbrScreening, but AbrQuick rows are
            // also counted here, so any such rows the service returns go into the same totals.
            var abrScreeningsStatistic = dtoStatistic.Statistics.Where(s => s.TestType == TestType.AbrScreening || s.TestType == TestType.AbrQuick).ToList();
            // Each row adds both its left-ear and right-ear counts. Example: one row with left
            // pass 3, right pass 2 and left refer 1 gives pass 5, refer 1 and incomplete 0.
            AbrScreenings = new OverallTestTypeStatisticViewItemModel()
            {
                TestTypeName = StringResources.UserStatisticViewModel_Statistic_AbrScreening,
                TotalScreeningsPass = abrScreeningsStatistic.Sum(x => x.ResultsLeftEarPass) + abrScreeningsStatistic.Sum(x => x.ResultsRightEarPass),
                TotalScreeningsRefer = abrScreeningsStatistic.Sum(x => x.ResultsLeftEarRefer) + abrScreeningsStatistic.Sum(x => x.ResultsRightEarRefer),
                TotalScreeningsIncomplete = abrScreeningsStatistic.Sum(x => x.ResultsLeftEarIncomplete) + abrScreeningsStatistic.Sum(x => x.ResultsRightEarIncomplete)
            };
            // Sum of the three ear-level totals; in the example above, 5 + 1 + 0 = 6.
            AbrScreenings.TotalTests = AbrScreenings.TotalScreeningsPass + AbrScreenings.TotalScreeningsRefer + AbrScreenings.TotalScreeningsIncomplete;

            // User Statistic

            Users = availableUsers.Select(u =>
                {
                    // Starts with only the ID and login name, so users without statistic rows keep
                    // null percentages and no chart data.
                    var viewItemModel = new SingleUserStatisticViewItemModel() { UserAccountId = u.Id, UserName = u.LoginName };

                    // Only the first row matching the user's ID is used for that user's values.
                    var dtoSingleTestTypeStatistic = dtoStatistic.Statistics?.FirstOrDefault(dtoS => dtoS.UserAccountId == u.Id);
                    if (dtoSingleTestTypeStatistic is not null)
                    {
                        // Example: pass 4, incomplete 0 and refer 1 give a total of 5, and the DTO
                        // percentages are shown. A total of 0 leaves all three percentages null
                        // instead of showing zeros.
                        var totalTestResult =
                            dtoSingleTestTypeStatistic.ResultsPass + dtoSingleTestTypeStatistic.ResultsIncomplete +
                            dtoSingleTestTypeStatistic.ResultsRefer;

                        // Test Result Percentages
                        viewItemModel.PercentagePass = totalTestResult > 0 ? dtoSingleTestTypeStatistic.PercentagePass : null;
                        viewItemModel.PercentageRefer = totalTestResult > 0 ? dtoSingleTestTypeStatistic.PercentageRefer : null;
                        viewItemModel.PercentageIncomplete = totalTestResult > 0 ? dtoSingleTestTypeStatistic.PercentageIncomplete : null;
                        // This count comes from the row's combined result fields, unlike the
                        // overall totals, which add the left and right ear fields.
                        viewItemModel.TotalTests = totalTestResult;

                        // Overall Test Statistic
                        viewItemModel.OverallTestStatistic = new Collection<UserStatisticTestResultViewItemModel>()
                                                                 {
                                                                     new UserStatisticTestResultViewItemModel(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Pass, dtoSingleTestTypeStatistic.ResultsPass, Color.MediumSeaGreen.Name),
                                                                     new UserStatisticTestResultViewItemModel(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete, dtoSingleTestTypeStatistic.ResultsIncomplete, Color.DarkOrange.Name),
                                                                     new UserStatisticTestResultViewItemModel(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Refer, dtoSingleTestTypeStatistic.ResultsRefer, Color.Red.Name)
                                                                 };
                    }

                    return viewItemModel;
                }).ToList();

            // Runs after the user list has been replaced, so focus lands on the first row of the
            // new list.
            UserFocusedRowHandle = 0;
        }

        #endregion

        #region Layout Customization Save/Cancel

        /// <summary>
        /// Is "Save Changes" available?
        /// </summary>
        private bool IsSaveChangesAvailable()
        {
            // Save is offered only while customizing and only to users with the layout permission.
            return UserHasLayoutCustomizationPermission && IsLayoutCustomization;
        }

        /// <summary>
        /// Save the current layout customization.
        /// </summary>
        private async void SaveChanges()
        {
            // A new token source is created for each save.
            _cancellationTokenSource = new System.Threading.CancellationTokenSource();
            var cancellationToken = _cancellationTokenSource.Token;

            try
            {
                // Failures are only logged here; no message box is shown, and customization stays
                // active.
                await SaveAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failure while saving layout configuration.");
            }
        }

        private async Task SaveAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Outside customization mode this method does nothing.
            if (IsLayoutCustomization)
            {
                // Creates a configuration when none was loaded, so the first save of a layout has
                // something to write into.
                _uiLayoutConfiguration ??= new UiLayoutConfiguration();
                _uiLayoutConfiguration.CustomizedFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();

                if (SaveMasterListLayout)
                {
                    _uiLayoutConfiguration.CustomizedGridLayout = UserGridControlSaveRestoreService?.SaveLayoutToBuffer();
                }
                else
                {
                    // Clearing the stored grid layout means the next InitializeAsync leaves the
                    // grid at its factory layout.
                    _uiLayoutConfiguration.CustomizedGridLayout = null;
                }

                // Customization mode ends only after this awaited save succeeds; if it throws, the
                // flag stays true and Save or Cancel can be used again.
                await _layoutConfigurationSaveService.AddOrUpdateSystemConfigurationAsync(Signatures.ComponentCoreServices, UiLayoutConfigurationSettingName, _uiLayoutConfiguration, cancellationToken);

                FinalizeLayoutCustomization();
            }
        }

        /// <summary>
        /// Finalize layout customization.
        /// </summary>
        private void FinalizeLayoutCustomization()
        {
            // Clearing this flag re-evaluates the availability of all the layout commands.
            IsLayoutCustomization = false;
        }

        /// <summary>
        /// Is "Cancel Changes" available?
        /// </summary>
        private bool IsCancelChangesAvailable()
        {
            // Uses the same conditions as Save.
            return UserHasLayoutCustomizationPermission && IsLayoutCustomization;
        }

        /// <summary>
        /// Cancel the layout customization. The layout is restored to the saved customization or to the factory defaults.
        /// </summary>
        private void CancelChanges()
        {
            // Form and grid are resolved separately: each prefers the stored customization and
            // falls back to the factory snapshot. Example: a stored form layout with no stored
            // grid layout restores the form from the store and the grid from the snapshot.
            if (IsLayoutCustomization)
            {
                // When no configuration was loaded, the captured factory layouts are restored.
                if (_uiLayoutConfiguration != null || _uiFactoryFormLayout?.Any() == true || _uiUserGridLayout?.Any() == true)
                {
                    // Revert to the previously customized layout configuration
                    if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
                    {
                        // Restores the stored form customization.
                        LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
                        FinalizeLayoutCustomization();
                    }
                    else if (_uiFactoryFormLayout?.Any() == true)
                    {
                        // Revert to factory layout
                        LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
                        FinalizeLayoutCustomization();
                    }

                    // The grid choice is made independently of which form buffer was used.
                    if (_uiLayoutConfiguration?.CustomizedGridLayout?.Any() == true)
                    {
                        UserGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedGridLayout);
                    }
                    else if (_uiUserGridLayout?.Any() == true)
                    {
                        UserGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiUserGridLayout);
                    }
                }

                // Customization mode is cleared even when no buffer could be restored.
                FinalizeLayoutCustomization();
            }
        }

        #endregion

        #region Customization - Start/Reset Layout

        /// <summary>
        /// Is "Start Customize Layout" available?
        /// </summary>
        protected virtual bool IsStartLayoutCustomizationAvailable()
        {
            // Allow only if the user may customize the layout, a user is selected and the layout is not already being customized
            if (CurrentUser == null || !UserHasLayoutCustomizationPermission)
            {
                // No selected user, or no layout permission, blocks customization.
                return false;
            }

            // Blocks restarting while a customization is already in progress.
            return !IsLayoutCustomization;
        }

        /// <summary>
        /// Start form layout customization.
        /// </summary>
        private void StartLayoutCustomization()
        {
            // Enables Save, Cancel and Reset and disables Start.
            IsLayoutCustomization = true;
        }

        /// <summary>
        /// Is "Reset Customize Layout" available?
        /// </summary>
        protected virtual bool IsResetLayoutCustomizationAvailable()
        {
            // Depends only on the customization flag.
            return IsLayoutCustomization;
        }

        /// <summary>
        /// Reset the layout to the factory defaults.
        /// </summary>
        private void ResetLayoutCustomization()
        {
            // Revert to factory default layouts
            if (_uiFactoryFormLayout?.Any() == true)
            {
                // Null or empty factory buffers leave the current layout as it is.
                LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
            }

            if (_uiUserGridLayout?.Any() == true)
            {
                UserGridControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiUserGridLayout);
            }

            // Remove customized version for all users
            _uiLayoutConfiguration ??= new UiLayoutConfiguration();
            // Both stored layouts are nulled, so the next InitializeAsync finds nothing to reapply
            // and keeps the factory layouts.
            _uiLayoutConfiguration.CustomizedFormLayout = null;
            _uiLayoutConfiguration.CustomizedGridLayout = null;
            // Written synchronously with the same signature and setting name that InitializeAsync
            // loads from.
            _layoutConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ComponentCoreServices, UiLayoutConfigurationSettingName, _uiLayoutConfiguration);

            // Ends customization mode after the factory layouts are restored and the cleared
            // configuration is stored.
            FinalizeLayoutCustomization();
        }

        #endregion


        /// <summary>
        /// Gets a value indicating whether the view can leave / dispose.
        /// </summary>
        /// <value><c>true</c> if the view can leave; otherwise, <c>false</c>.</value>
        public bool CanLeave
        {
            get
            {
                // Always true, so leaving the view is never blocked, even during layout
                // customization.
                return true;
            }
        }
    }
}
