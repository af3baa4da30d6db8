using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.DeviceManagement.Models.Config;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels;
using QuareVel.InstrumentManagement.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.ProfileManagement.Contracts.Services.AccessPermissions;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;

namespace QuareVel.ANNA.Modules.DeviceManagement.ViewModels.Config;

/// <summary>
/// View model that lists the device configuration entries.
/// </summary>
public class DeviceConfigViewModel : ListViewModelBase<DeviceConfigViewItemModel>, IDeviceConfigViewModel
{
    #region Properties

    /// <inheritdoc/>
    protected override Guid? UserSavePermission => InstrumentManagementPermissions.ConfigureSettings;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceConfigViewModel"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="verifyAccessPermissionService">The verify access permission service.</param>
    /// <param name="applicationSystemInformationService">The application system information service.</param>
    /// <param name="loadSystemConfigurationService">The load system configuration service.</param>
    /// <param name="layoutConfigurationLoadService">The service to load the layout config.</param>
    /// <param name="layoutConfigurationSaveService">Save layout configuration service.</param>
    public DeviceConfigViewModel(
        ILogFactoryService logFactoryService,
        IVerifyAccessPermissionService verifyAccessPermissionService,
        IApplicationSystemInformationService applicationSystemInformationService,
        ILoadSystemConfigurationService<DataConfirmationSystemConfiguration> loadSystemConfigurationService,
        ILoadSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationLoadService,
        ISaveSystemConfigurationService<UiLayoutConfiguration> layoutConfigurationSaveService)
        : base(
            logFactoryService,
            verifyAccessPermissionService,
            applicationSystemInformationService,
            loadSystemConfigurationService,
            layoutConfigurationLoadService,
            layoutConfigurationSaveService)
    {

    }

    #endregion

    /// <inheritdoc/>
    public override async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
    {
        try
        {
            // The busy flag is raised before the base load so the view shows the waiting state for
            // the whole load; the finally block always clears it, even when loading throws or is
            // cancelled.
            IsWaiting = true;

            await base.InitializeAsync(parameter, cancellationToken);

            // Selection runs only after the base load has filled Data; FirstOrDefault leaves
            // SelectedItem null when no entries were loaded, so callers must handle an empty list.
            SelectedItem = Data.FirstOrDefault();
        }
        finally
        {
            // Cleared in finally so a failed or cancelled load never leaves the screen stuck in
            // the busy state; the exception still propagates to the caller.
            IsWaiting = false;
        }
    }

    /// <inheritdoc/>
    public override void Initialize(object parameter)
    {
        try
        {
            IsWaiting = true;

            // The synchronous path mirrors InitializeAsync step for step, so any change to the
            // order of busy flag, load and selection must be made in both.
            base.Initialize(parameter);

            // Null when Data is empty, as in the asynchronous path.
            SelectedItem = Data.FirstOrDefault();
        }
        finally
        {
            IsWaiting = false;
        }
    }
}
