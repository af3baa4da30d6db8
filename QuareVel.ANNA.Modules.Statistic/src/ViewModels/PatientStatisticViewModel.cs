/*
 * Builds an ABR screening patient statistic for a date range and a missing-date-of-birth rule,
 * folds the per-result-combination patient counts into five summary categories with pie chart
 * data, and lets permitted users customize, save, cancel or reset the form layout. InitializeAsync
 * has to run first: it names the layout setting, snapshots the layout before any customization,
 * applies a stored custom layout, loads the stored statistic settings, builds the option lists and
 * creates the first statistic. The create command depends on the StatisticConfiguration built
 * there. The layout commands share the IsLayoutCustomization flag, the factory layout snapshot and
 * the loaded or created layout configuration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Dto.Statistics;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.ANNA.Modules.Contracts.Statistic.ViewModels;
using QuareVel.ANNA.Modules.Statistic.Models;
using QuareVel.ANNA.Modules.Statistic.Models.PatientStatistic;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Statistics;
using QuareVel.PatientManagement.Model;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.Statistic.ViewModels;

/// <summary>
///     Displays a <see cref="Dto.Statistics.DtoPatientStatistic" />
/// </summary>
internal class PatientStatisticViewModel : ViewModelBase, IPatientStatisticViewModel, IProvideAsyncViewModelInitialization
{
    private readonly ILogger _logger;
    private readonly IProvidePatientStatisticsService _patientStatisticService;
    private readonly ILoadConfigurationService<PatientStatisticConfiguration> _patientStatisticConfigurationLoadService;
    private readonly IProvideDateTimeInformation _dateTimeInformationService;
    private readonly IVerifyAccessPermissionService _verifyAccessPermissionService;
    private readonly ILoadSystemConfigurationService<UiLayoutConfiguration> _layoutConfigurationLoadService;
    private readonly ISaveSystemConfigurationService<UiLayoutConfiguration> _layoutConfigurationSaveService;
    /// <summary>
    /// Set once the factory layout has been captured, so a repeated InitializeAsync does not
    /// overwrite that snapshot with a layout that is already customized.
    /// </summary>
    private bool _isLayoutInitialized;
    /// <summary>
    /// Layout buffer taken before any stored customization is applied; CancelChanges falls back to
    /// it and ResetLayoutCustomization restores it.
    /// </summary>
    private byte[] _uiFactoryFormLayout;
    /// <summary>
    /// Layout configuration from the last load; null when nothing is stored, in which case
    /// SaveAsync or ResetLayoutCustomization creates one.
    /// </summary>
    private UiLayoutConfiguration _uiLayoutConfiguration;
    /// <summary>
    /// Replaced with a new source on every SaveChanges call; only its token is passed on.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;
    private ICommand _createCommand;
    private ICommand _saveChangesCommand;
    private ICommand _cancelChangesCommand;
    private ICommand _startLayoutCustomizationCommand;
    private ICommand _resetLayoutCustomizationCommand;

    /// <summary>
    /// Resolved from the DevExpress service container on each access.
    /// </summary>
    public IMessageBoxService MessageBoxService
    {
        get { return GetService<IMessageBoxService>(); }
    }

    /// <summary>
    /// Set once in the constructor from the system capabilities.
    /// </summary>
    public bool RibbonControlIsSimplified { get; }

    #region IProvideAsyncViewModelInitialization

    public ILayoutControlSaveRestoreService LayoutControlSaveRestoreService
    {
        get { return GetService<ILayoutControlSaveRestoreService>(); }
    }

    /// <summary>
    /// Resolved from the service container under the key "UserGrid".
    /// </summary>
    public IGridControlSaveRestoreService UserGridControlSaveRestoreService
    {
        get { return GetService<IGridControlSaveRestoreService>("UserGrid"); }
    }

    /// <summary>
    ///     Gets or sets whether the UI is currently in customization mode.
    /// </summary>
    public bool IsLayoutCustomization
    {
        get { return GetProperty(() => IsLayoutCustomization); }
        set { SetProperty(() => IsLayoutCustomization, value); }
    }

    /// <summary>
    ///     Gets or sets whether the master list layout should be persisted.
    /// </summary>
    public bool SaveMasterListLayout
    {
        get { return GetProperty(() => SaveMasterListLayout); }
        set { SetProperty(() => SaveMasterListLayout, value); }
    }

    /// <summary>
    ///     Gets or sets the name of the setting for the UI form layout used for persistence
    /// </summary>
    public virtual string UiLayoutConfigurationSettingName
    {
        // Null until InitializeAsync defaults it to the runtime type name; used as the key when
        // the layout configuration is loaded and saved.
        get { return GetProperty(() => UiLayoutConfigurationSettingName); }
        set { SetProperty(() => UiLayoutConfigurationSettingName, value); }
    }

    #endregion

    public bool IsBusy
    {
        get { return GetProperty(() => IsBusy); }
        set { SetProperty(() => IsBusy, value); }
    }

    /// <summary>
    /// Uses the installed UI culture of the operating system, not the current thread culture.
    /// </summary>
    public CultureInfo SystemCulture
    {
        get { return CultureInfo.InstalledUICulture; }
    }

    public IEnumerable<BindableNameValueObject<string, StatisticPeriodType>> StatisticPeriodTypes
    {
        get { return GetProperty(() => StatisticPeriodTypes); }
        private set { SetProperty(() => StatisticPeriodTypes, value); }
    }

    public IEnumerable<BindableNameValueObject<string, MissingDoBRuleType>> StatisticDoBRules
    {
        get { return GetProperty(() => StatisticDoBRules); }
        private set { SetProperty(() => StatisticDoBRules, value); }
    }

    public PatientStatisticConfigurationViewItemModel StatisticConfiguration
    {
        get { return GetProperty(() => StatisticConfiguration); }
        set { SetProperty(() => StatisticConfiguration, value); }
    }

    public DtoPatientStatistic PatientStatistic
    {
        get { return GetProperty(() => PatientStatistic); }
        set { SetProperty(() => PatientStatistic, value); }
    }

    public PatientStatisticSummaryViewItemModel PatientStatisticSummary
    {
        get { return GetProperty(() => PatientStatisticSummary); }
        set { SetProperty(() => PatientStatisticSummary, value); }
    }


    public ICommand CreateCommand
    {
        // Created on first access and then cached, so every binding gets the same command
        // instance.
        get { return _createCommand ??= new DelegateCommand(CreatePatientStatistics, IsCreatePatientStatisticsAvailable); }
    }

    /// <summary>
    /// Creation stays disabled while there is no configuration or while it reports a validation
    /// error.
    /// </summary>
    private bool IsCreatePatientStatisticsAvailable()
    {
        return StatisticConfiguration != null && string.IsNullOrEmpty(StatisticConfiguration.Error);
    }

    /// <summary>
    /// Command handler, so exceptions can't reach a caller and are logged and shown here. Commit
    /// runs only after the statistic was created, so a failed query leaves the configuration
    /// uncommitted.
    /// </summary>
    private async void CreatePatientStatistics()
    {
        try
        {
            await CreatePatientStatisticAsync(CancellationToken.None);
            StatisticConfiguration.Commit();
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while creating statistic");
            MessageBoxService.Show(
                Resources.StringResources.UserStatisticViewModel_ErrorMessage_StatisticCreation,
                Resources.StringResources.UserStatisticViewModel_MessageBoxTitle_StatisticCreationError,
                MessageBoxButton.OK);
        }
    }

    /// <summary>
    /// Null start or end dates are replaced with MinDate and EndOfToday and written back into the
    /// configuration before the query. The DoB rule is cast straight to MissingDoBRuleType, and
    /// only ABR screening tests are requested. The chart then gets one slice per summary category
    /// in fixed colors, and TotalPatients is the sum of all five categories.
    /// </summary>
    private async Task CreatePatientStatisticAsync(CancellationToken cancellationToken)
    {
        StatisticConfiguration.StartDate.Value ??= _dateTimeInformationService.MinDate;
        StatisticConfiguration.EndDate.Value ??= _dateTimeInformationService.EndOfToday;

        // Query ABR statistics
        var patientStatistic = await _patientStatisticService.GetStatisticAsync(
            StatisticConfiguration.StartDate.Value, StatisticConfiguration.EndDate.Value,
            (MissingDoBRuleType)StatisticConfiguration.StatisticDoBRule,
            new List<TestType> {TestType.AbrScreening},
            cancellationToken);

        // Convert and assign the values
        var statisticValues = patientStatistic!;
        // If the service returned null, this assignment still goes through, but the first count
        // read below throws, and the caller's catch handles it.
        PatientStatistic = statisticValues;
        // The sixteen per-patient result pairs, formed from pass, refer, incomplete and null, are
        // each counted in exactly one category, ranked pass over refer over incomplete over null.
        // Two passes count as pass. One pass with anything else counts as one-ear pass. Otherwise
        // any refer counts as refer, for example refer with incomplete. Then any incomplete counts
        // as incomplete, and null with null counts as untested.
        PatientStatisticSummary = new PatientStatisticSummaryViewItemModel
        {
            PatientScreeningPass = statisticValues.AbrPassPassPatients,
            PatientScreeningOneEarPass = statisticValues.AbrReferPassPatients + statisticValues.AbrPassReferPatients +
                                         statisticValues.AbrIncompletePassPatients +
                                         statisticValues.AbrPassIncompletePatients + statisticValues.AbrPassNullPatients +
                                         statisticValues.AbrNullPassPatients,
            PatientScreeningRefer = statisticValues.AbrReferReferPatients + statisticValues.AbrReferIncompletePatients +
                                    statisticValues.AbrReferNullPatients + statisticValues.AbrIncompleteReferPatients +
                                    statisticValues.AbrNullReferPatients,
            PatientScreeningIncomplete = statisticValues.AbrIncompleteIncompletePatients +
                                         statisticValues.AbrIncompleteNullPatients +
                                         statisticValues.AbrNullIncompletePatients,
            PatientScreeningUntested = statisticValues.AbrNullNullPatients
        };

        // Assign a nice sector color palette.
        PatientStatisticSummary.ChartData = new Collection<PatientStatisticChartViewItemModel>
        {
            new(ModelResources.Patient_OverallTestResult_BilateralPass,
                PatientStatisticSummary.PatientScreeningPass, Color.MediumSeaGreen.Name),
            new PatientStatisticChartViewItemModel(ModelResources.Patient_OverallTestResult_UnilateralPass,
                PatientStatisticSummary.PatientScreeningOneEarPass, Color.Gold.Name),
            new PatientStatisticChartViewItemModel(
                ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete,
                PatientStatisticSummary.PatientScreeningIncomplete, Color.DarkOrange.Name),
            new PatientStatisticChartViewItemModel(
                ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Refer,
                PatientStatisticSummary.PatientScreeningRefer, Color.Red.Name),
            new PatientStatisticChartViewItemModel(ModelResources.Patient_OverallTestResult_NotScreened,
                PatientStatisticSummary.PatientScreeningUntested, Color.LightGray.Name)
        };

        // Calculate number of total patients that have been tested in the given time.
        PatientStatisticSummary.TotalPatients =
            PatientStatisticSummary.PatientScreeningPass + PatientStatisticSummary.PatientScreeningOneEarPass +
            PatientStatisticSummary.PatientScreeningRefer + PatientStatisticSummary.PatientScreeningIncomplete +
            PatientStatisticSummary.PatientScreeningUntested;
    }
    
    #region Save Permissions (Capability: UI Theme)

    private Guid? UserSavePermission
    {
        get { return PatientManagementPermissions.ViewStatistics; }
    }

    /// <summary>
    /// Returns true when no permission id is defined; otherwise the access service decides.
    /// </summary>
    public bool UserHasSavePermission
    {
        get
        {
            if (UserSavePermission == null)
            {
                return true;
            }

            return _verifyAccessPermissionService.HasPermission(UserSavePermission.Value);
        }
    }

    /// <summary>
    /// Queried on every evaluation. Save, Cancel and Start require it, while Reset checks only
    /// IsLayoutCustomization.
    /// </summary>
    public bool UserHasLayoutCustomizationPermission
    {
        get { return _verifyAccessPermissionService.HasPermission(SystemConfigurationPermissions.EditConfigurationLayout); }
    }

    #endregion

    #region SaveChangesCommand

    public ICommand SaveChangesCommand
    {
        get { return _saveChangesCommand ??= new DelegateCommand(SaveChanges, IsSaveChangesAvailable); }
    }

    private bool IsSaveChangesAvailable()
    {
        return UserHasLayoutCustomizationPermission && IsLayoutCustomization;
    }

    /// <summary>
    /// Handler with no caller to receive exceptions: a failed save is only logged, and because
    /// leaving customization mode happens after the await, the UI stays in customization mode.
    /// </summary>
    private async void SaveChanges()
    {
        _cancellationTokenSource = new CancellationTokenSource();
        var cancellationToken = _cancellationTokenSource.Token;

        try
        {
            await SaveAsync(cancellationToken);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while saving layout configuration.");
        }
    }

    /// <summary>
    /// Does nothing outside customization mode. Otherwise it captures the current layout control
    /// state, stores it under the component signature and setting name, and then ends
    /// customization. A missing layout service stores a null form layout, and the grid layout is
    /// left as it was loaded.
    /// </summary>
    private async Task SaveAsync(CancellationToken cancellationToken)
    {
        if (IsLayoutCustomization)
        {
            #region Process main layout

            _uiLayoutConfiguration ??= new UiLayoutConfiguration();

            _uiLayoutConfiguration.CustomizedFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();

            await _layoutConfigurationSaveService.AddOrUpdateSystemConfigurationAsync(Signatures.ComponentCoreServices,
                UiLayoutConfigurationSettingName, _uiLayoutConfiguration, cancellationToken);

            FinalizeLayoutCustomization();

            #endregion
        }
    }

    /// <summary>
    /// Every path that ends customization goes through here.
    /// </summary>
    private void FinalizeLayoutCustomization()
    {
        IsLayoutCustomization = false;
    }

    #endregion

    #region CancelChangesCommand

    public ICommand CancelChangesCommand
    {
        get { return _cancelChangesCommand ??= new DelegateCommand(CancelChanges, IsCancelChangesAvailable); }
    }

    private bool IsCancelChangesAvailable()
    {
        return UserHasLayoutCustomizationPermission && IsLayoutCustomization;
    }

    /// <summary>
    /// Restores the stored customized layout when it is non-empty, otherwise the factory snapshot
    /// when that is non-empty. Customization mode ends in every case, even when neither buffer has
    /// content and nothing is restored.
    /// </summary>
    private void CancelChanges()
    {
        if (IsLayoutCustomization)
        {
            // Neither restore branch can run unless a configuration exists or the factory buffer
            // has content.
            if (_uiLayoutConfiguration != null || _uiFactoryFormLayout?.Any() == true)
            {
                if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
                {
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
                    FinalizeLayoutCustomization();
                }
                else if (_uiFactoryFormLayout?.Any() == true)
                {
                    LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
                    FinalizeLayoutCustomization();
                }
            }

            FinalizeLayoutCustomization();
        }
    }

    #endregion

    #region StartLayoutCustomizationCommand

    public ICommand StartLayoutCustomizationCommand
    {
        get
        {
            return _startLayoutCustomizationCommand ??=
                new DelegateCommand(StartLayoutCustomization, IsStartLayoutCustomizationAvailable);
        }
    }

    protected virtual bool IsStartLayoutCustomizationAvailable()
    {
        return UserHasLayoutCustomizationPermission && !IsLayoutCustomization;
    }

    private void StartLayoutCustomization()
    {
        IsLayoutCustomization = true;
    }

    #endregion

    #region ResetLayoutCustomizationCommand

    public ICommand ResetLayoutCustomizationCommand
    {
        get
        {
            return _resetLayoutCustomizationCommand ??= new DelegateCommand(ResetLayoutCustomization,
                IsResetLayoutCustomizationAvailable);
        }
    }

    protected virtual bool IsResetLayoutCustomizationAvailable()
    {
        return IsLayoutCustomization;
    }

    private void ResetLayoutCustomization()
    {
        #region Configuration

        // Restores only a non-empty factory snapshot; otherwise the current layout stays on
        // screen.
        if (_uiFactoryFormLayout?.Any() == true)
        {
            LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiFactoryFormLayout);
        }

        // The configuration is created here when neither the load nor a save provided one.
        _uiLayoutConfiguration ??= new UiLayoutConfiguration();
        // Both form and grid customizations are cleared before saving, so the next InitializeAsync
        // finds no custom form layout and keeps the factory layout.
        _uiLayoutConfiguration.CustomizedFormLayout = null;
        _uiLayoutConfiguration.CustomizedGridLayout = null;

        // Uses the synchronous save overload, so the command does not return until the save call
        // does.
        _layoutConfigurationSaveService.AddOrUpdateSystemConfiguration(Signatures.ComponentCoreServices,
            UiLayoutConfigurationSettingName, _uiLayoutConfiguration);

        FinalizeLayoutCustomization();

        #endregion
    }

    #endregion

    /// <summary>
    /// Rejects null for every dependency. The log factory and the application information service
    /// are used only here and are not stored.
    /// </summary>
    public PatientStatisticViewModel(
        ILogFactoryService logFactoryService,
        IProvidePatientStatisticsService patientStatisticService,
        ILoadConfigurationService<PatientStatisticConfiguration> patientStatisticConfigurationLoadService,
        IProvideDateTimeInformation dateTimeInformationService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IApplicationSystemInformationService applicationSystemInformationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService)
    {
        if (applicationSystemInformationService == null)
        {
            throw new ArgumentNullException(nameof(applicationSystemInformationService));
        }

        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _patientStatisticService = patientStatisticService ?? throw new ArgumentNullException(nameof(patientStatisticService));
        _patientStatisticConfigurationLoadService = patientStatisticConfigurationLoadService ?? throw new ArgumentNullException(nameof(patientStatisticConfigurationLoadService));
        _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
        _verifyAccessPermissionService = verifyAccessPermissionService ?? throw new ArgumentNullException(nameof(verifyAccessPermissionService));
        _layoutConfigurationLoadService = layoutConfigurationLoadService ?? throw new ArgumentNullException(nameof(layoutConfigurationLoadService));
        _layoutConfigurationSaveService = layoutConfigurationSaveService ?? throw new ArgumentNullException(nameof(layoutConfigurationSaveService));

        _logger = logFactoryService.Create(Constants.LoggerName);

        // Falls back to the simplified ribbon when the system has no configuration capabilities.
        RibbonControlIsSimplified = applicationSystemInformationService.Get().SystemConfigurationCapabilities?.UseSimplifiedRibbon ?? true;
    }

    /// <summary>
    /// Runs the full start-up sequence described for the class. Any failure is logged and rethrown,
    /// so the caller sees it and the view model may be only partly set up.
    /// </summary>
    public async Task InitializeAsync(object? parameter, CancellationToken cancellationToken)
    {
        try
        {
            // Keeps a name that was already assigned and only fills in a default.
            UiLayoutConfigurationSettingName ??= GetType().Name;

            #region Restore Layout

            FinalizeLayoutCustomization();

            // The snapshot has to be taken before the stored layout is restored below; otherwise
            // reset and cancel would fall back to a customized layout instead of the original.
            if (!_isLayoutInitialized)
            {
                // For reset, store the layout before loading the custom one for the user.
                _uiFactoryFormLayout = LayoutControlSaveRestoreService?.SaveLayoutToBuffer();

                _isLayoutInitialized = true;
            }

            // A null result means no customization is stored, so the current layout is kept.
            _uiLayoutConfiguration = await _layoutConfigurationLoadService.LoadAsync(Signatures.ComponentCoreServices,
                UiLayoutConfigurationSettingName, cancellationToken);

            if (_uiLayoutConfiguration?.CustomizedFormLayout?.Any() == true)
            {
                LayoutControlSaveRestoreService?.RestoreLayoutFromBuffer(_uiLayoutConfiguration.CustomizedFormLayout);
            }

            #endregion

            #region Load settings

            // Supplies the stored period and DoB rule used to seed the configuration view model.
            var statisticConfiguration = _patientStatisticConfigurationLoadService.Load();

            var statisticPeriodTypesList = new List<BindableNameValueObject<string, StatisticPeriodType>>
            {
                new(Resources.StringResources.StatisticPeriodType_7Days,
                    StatisticPeriodType.Last7Days),
                new(Resources.StringResources.StatisticPeriodType_30Days,
                    StatisticPeriodType.Last30Days),
                new(Resources.StringResources.StatisticPeriodType_ThisYear,
                    StatisticPeriodType.ThisYear),
                new(Resources.StringResources.StatisticPeriodType_Custom,
                    StatisticPeriodType.Custom),
            };

            // The second entry combines two flags; that combined value reaches the statistic query
            // unchanged through the cast in CreatePatientStatisticAsync.
            var statisticDoBRuleList = new List<BindableNameValueObject<string, MissingDoBRuleType>>
            {
                new(ModelResources.MissingDobRule_IgnorePatients,
                    MissingDoBRuleType.Ignore),
                new(ModelResources.MissingDobRule_FirstTestDatePatientCreationDate,
                    MissingDoBRuleType.UseFirstTestDate | MissingDoBRuleType.UseCreationTimeStamp),
                new(ModelResources.MissingDobRule_FirstTestDate,
                    MissingDoBRuleType.UseFirstTestDate),
                new(ModelResources.MissingDobRule_UsePatientCreationDate,
                    MissingDoBRuleType.UseCreationTimeStamp),
            };

            StatisticPeriodTypes = statisticPeriodTypesList;
            StatisticDoBRules = statisticDoBRuleList;
            // Start and end are passed as null; CreatePatientStatisticAsync fills them with
            // MinDate and EndOfToday if they are still null when it runs.
            StatisticConfiguration = new PatientStatisticConfigurationViewItemModel(_dateTimeInformationService,
                statisticConfiguration.Period, null, null,
                statisticConfiguration.DoBRule);
            // Create only ABR statistics.
            await CreatePatientStatisticAsync(cancellationToken);

            #endregion
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while initializing ViewModel for patient statistics.");
            throw;
        }
    }

    /// <summary>
    /// Navigation away from this view is never blocked.
    /// </summary>
    public bool CanLeave
    {
        get { return true; }
    }
}
