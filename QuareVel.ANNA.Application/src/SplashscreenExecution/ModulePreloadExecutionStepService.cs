/*
 * Supplies the splashscreen's module preload step with two fixed lists of types to resolve, and
 * leaves the resolving itself to the base class through the two overridden properties. Every entry
 * carries a null key, and each property getter builds a new array on every read. The sequential
 * list starts with MainWindow and the login view. It also holds IPatientListViewModel and
 * IPrintPreviewService alongside the views, and IPatientListViewModel has no entry in the parallel
 * list. Adding a module screen means adding its view to one list and its view model to the other,
 * following the same grouping.
 */
using QuareVel.ANNA.Modules.Contracts.AuditTrail;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.ViewModels;
using QuareVel.ANNA.Modules.Contracts.AuditTrail.Views;
using QuareVel.ANNA.Modules.Contracts.DataExchange.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DataExchange.Views;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.ANNA.Modules.Contracts.Login.View;
using QuareVel.ANNA.Modules.Contracts.Login.ViewModel;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels.Settings;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.Views;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.Views.Settings;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Patient.Views;
using QuareVel.ANNA.Modules.Contracts.PersonalSetting.View;
using QuareVel.ANNA.Modules.Contracts.PersonalSetting.ViewModel;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.Views.Settings;
using QuareVel.ANNA.Modules.Contracts.SiteAndFacility.ViewModels.Settings;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.View;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels.Settings;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views.Settings;
using QuareVel.ANNA.UserInterface.Infrastructure.Contracts;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;

namespace QuareVel.ANNA.Application.SplashscreenExecution;

/// <summary>
/// Preloads the main window, module views and their view models.
/// </summary>
internal class ModulePreloadExecutionStepService : BasePreloadExecutionStepService
{
    /// <summary>
    /// Hands both lazy arguments unchanged to the base class and keeps no state of its own, so this
    /// class only decides which types are preloaded through its two overrides. Because the
    /// arguments stay wrapped in Lazy, this constructor creates neither the type resolver nor the
    /// status text itself.
    /// </summary>
    public ModulePreloadExecutionStepService(
        Lazy<ITypeResolverService> typeResolverService,
        Lazy<string> stepStatus)
        : base(typeResolverService, stepStatus)
    {
    }


    /// <summary>
    /// Views are resolved one by one on the calling thread; they are kept out of the parallel list.
    /// Indented entries are child views of the entry above them.
    /// </summary>
    protected override IEnumerable<(Type Type, object? Key)> TypesToPreloadSequentially => new (Type Type, object? Key)[]
    {
        (typeof(MainWindow), null),
        (typeof(IUserLoginView), null),

        (typeof(IPatientListView), null),
        (typeof(IPatientListViewModel), null),
        (typeof(IPrintPreviewService), null),

        (typeof(IAuditTrailHomeView), null),
            (typeof(IAuditTrailListView), null),

        (typeof(ICommentListView), null),
        (typeof(IRiskIndicatorListView), null),
        (typeof(IPatientSettingsView), null),

        (typeof(IDeviceListView), null),
            (typeof(IAbrListView), null),
            (typeof(IAssrListView), null),
            (typeof(IDpoaeListView), null),
            (typeof(IAepsListView), null),

        (typeof(IUserListView), null),
        (typeof(IProfileListView), null),
        (typeof(IUserProfileSettingsView), null),

        (typeof(ISiteListView), null),
        (typeof(IFacilityListView), null),
        (typeof(ILocationListView), null),
        (typeof(ISiteFacilitySettingsView), null),

        (typeof(IDataExchangePresetListView), null),

        (typeof(IPersonalSettingsView), null),

        (typeof(ISystemConfigurationView), null),
        (typeof(IReportConfigurationView), null),
        (typeof(IFeatureConfigurationView), null),
        (typeof(IAuditTrailConfigurationView), null)
    };

    /// <summary>
    /// View models and services are resolved in parallel; each mirrors a view in the sequential
    /// list, except IMainViewModel and IProvideSetMainWindowElementsService, which have no view
    /// counterpart there. Indented entries are child view models of the entry above them.
    /// </summary>
    protected override IEnumerable<(Type Type, object? Key)> TypesToPreloadInParallel => new (Type Type, object? Key)[]
    {
        (typeof(IMainViewModel), null),
        (typeof(IProvideSetMainWindowElementsService), null),

        (typeof(IUserLoginViewModel), null),

        (typeof(IPrintPreviewViewModel), null),
        (typeof(IAuditTrailHomeViewModel), null),
            (typeof(IAuditTrailListViewModel), null),

        (typeof(ICommentListViewModel), null),
        (typeof(IRiskIndicatorListViewModel), null),
        (typeof(IPatientSettingsViewModel), null),

        (typeof(IDeviceListViewModel), null),
            (typeof(IAbrListViewModel), null),
            (typeof(IAssrListViewModel), null),
            (typeof(IDpoaeListViewModel), null),
            (typeof(IAepsListViewModel), null),

        (typeof(IUserListViewModel), null),
        (typeof(IProfileListViewModel), null),
        (typeof(IUserProfileSettingsViewModel), null),

        (typeof(ISiteListViewModel), null),
        (typeof(IFacilityListViewModel), null),
        (typeof(ILocationListViewModel), null),
        (typeof(ISiteFacilitySettingsViewModel), null),

        (typeof(IDataExchangePresetListViewModel), null),

        (typeof(IPersonalSettingsViewModel), null),

        (typeof(ISystemConfigurationViewModel), null),
        (typeof(IReportConfigurationViewModel), null),
        (typeof(IFeatureConfigurationViewModel), null),
        (typeof(IAuditTrailConfigurationViewModel), null)
    };
}
