using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.DeviceManagement.Views.Device;

public partial class DeviceListView : UserControl, IDeviceListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DeviceListView" /> class.
    /// </summary>
    /// <param name="deviceListViewModel">The view model for the device list view.</param>
    /// <remarks>
    ///     This constructor initializes the component and sets the data context.
    /// </remarks>
    public DeviceListView(IDeviceListViewModel deviceListViewModel)
    {
        // InitializeComponent builds the grids and layout groups before DataContext is set, so
        // bindings resolve against a complete tree.
        InitializeComponent();

        DataContext = deviceListViewModel;
    }

    /// <summary>
    ///     Starts the operation and triggers the initialization process on the associated ViewModel.
    /// </summary>
    /// <param name="obj">Optional parameter that can be passed to the operation, typically used for initialization.</param>
    /// <returns>
    ///     Always returns <c>true</c>.
    /// </returns>
    /// <remarks>
    ///     This method checks if the associated ViewModel implements the <see cref="IProvideViewModelInitialization" />
    ///     interface.
    ///     If so, it calls the <c>Initialize</c> method to handle the initialization logic.
    /// </remarks>
    public bool Start(object? obj = null)
    {
        // Initialize receives the start argument unchanged, and that argument may be null. A view
        // model without the initialization contract is ignored, and Start still returns true.
        if (DataContext is IProvideViewModelInitialization viewModel)
        {
            viewModel.Initialize(obj);
        }

        return true;
    }

    /// <summary>
    ///     Asks the associated ViewModel whether it can be left and passes the result on as its active state.
    /// </summary>
    /// <param name="cancellationToken">Token for the suspension request.</param>
    /// <returns>
    ///     Returns <c>true</c> if the ViewModel could not be left and stays active, otherwise <c>false</c>.
    /// </returns>
    public bool Suspend(CancellationToken cancellationToken = default)
    {
        // Short-circuit evaluation calls TryLeave only when the data context implements the leave
        // contract. Otherwise isActive is false and leaving is allowed.
        var isActive = DataContext is IProvideCanLeaveModule provideCanLeaveModule && !provideCanLeaveModule.TryLeave();

        // The same contract is matched again so the outcome can be written back. The view model
        // then holds the active state the caller is told about.
        if (DataContext is IProvideCanLeaveModule canLeaveModule)
        {
            canLeaveModule.SetIsActive(isActive);
        }

        // True blocks navigation away from the device list. False lets it proceed.
        return isActive;
    }

    /// <summary>
    ///     Handles the logoff preparation by invoking the PrepareLogoff method on the associated ViewModel if it supports it.
    /// </summary>
    public void PrepareLogoff()
    {
        // Forwards only to a view model that implements the logoff contract. Any other data
        // context means nothing happens at logoff.
        if (DataContext is IProvidePrepareLogoff viewModel)
        {
            viewModel.PrepareLogoff();
        }
    }
}
