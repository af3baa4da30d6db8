using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.DeviceManagement.Views.Config;

public partial class DeviceConfigView : UserControl, IDeviceConfigView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceConfigView"/> class.
    /// </summary>
    /// <param name="abrListViewModel">The view model for the ABR list view.</param>
    /// <remarks>
    /// This constructor sets up the component and assigns the ABR list view model to the data context.
    /// </remarks>
    public DeviceConfigView(IAbrListViewModel abrListViewModel)
    {
        // InitializeComponent must run before the data context is assigned, so the ribbon control
        // exists when bindings attach.
        InitializeComponent();

        // The data context here is an IAbrListViewModel instance, so Start, Suspend and
        // PrepareLogoff all act on whatever that instance implements.
        DataContext = abrListViewModel;
    }

    /// <summary>
    /// Starts the operation and triggers the initialization process on the associated ViewModel.
    /// </summary>
    /// <param name="obj">Optional parameter that can be passed to the operation, typically used for initialization.</param>
    /// <returns>
    /// Always returns <c>true</c>.
    /// </returns>
    /// <remarks>
    /// This method checks if the associated ViewModel implements the <see cref="IProvideViewModelInitialization"/> interface.
    /// If so, it calls the <c>Initialize</c> method to handle the initialization logic.
    /// </remarks>
    public bool Start(object? obj = null)
    {
        // Start succeeds even when the data context has no initialization contract. The argument
        // is passed through unchanged and may be null.
        if (DataContext is IProvideViewModelInitialization viewModel)
        {
            viewModel.Initialize(obj);
        }

        return true;
    }

    /// <summary>
    /// Asks the associated ViewModel whether it can be left and passes the result on as its active state.
    /// </summary>
    /// <param name="cancellationToken">Token for the suspension request.</param>
    /// <returns>
    /// Returns <c>true</c> if the ViewModel could not be left and stays active, otherwise <c>false</c>.
    /// </returns>
    public bool Suspend(CancellationToken cancellationToken = default)
    {
        // TryLeave is called once, and only when the leave contract is present. Without that
        // contract isActive is false, so suspending always succeeds.
        var isActive = DataContext is IProvideCanLeaveModule provideCanLeaveModule && !provideCanLeaveModule.TryLeave();

        // The computed state is fed back so the view model's active flag agrees with the returned
        // value.
        if (DataContext is IProvideCanLeaveModule canLeaveModule)
        {
            canLeaveModule.SetIsActive(isActive);
        }

        // A true result keeps this screen active because its view model declined to be left.
        return isActive;
    }

    /// <summary>
    /// Handles the logoff preparation by invoking the PrepareLogoff method on the associated ViewModel if it supports it.
    /// </summary>
    public void PrepareLogoff()
    {
        // A no-op unless the data context implements the logoff contract.
        if (DataContext is IProvidePrepareLogoff viewModel)
        {
            viewModel.PrepareLogoff();
        }
    }
}
