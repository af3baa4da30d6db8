using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.DeviceManagement.Views.Dpoae;

public partial class DpoaeListView : UserControl, IDpoaeListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DpoaeListView"/> class.
    /// </summary>
    /// <param name="dpoaeListViewModel">The view model for the DPOAE list view.</param>
    /// <remarks>
    /// This constructor initializes the component and sets the data context.
    /// </remarks>
    public DpoaeListView(IDpoaeListViewModel dpoaeListViewModel)
    {
        // InitializeComponent runs first so the named XAML elements exist before the data context
        // reaches their bindings.
        InitializeComponent();

        DataContext = dpoaeListViewModel;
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
        // A data context that does not implement the initialization contract is skipped without
        // error, and Start still reports success.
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
        // TryLeave runs exactly once per call. When the data context lacks the leave contract,
        // isActive stays false and the screen can always be left.
        var isActive = DataContext is IProvideCanLeaveModule provideCanLeaveModule && !provideCanLeaveModule.TryLeave();

        // The result of the leave attempt goes back to the view model, so its own active flag
        // matches what this method returns to the caller.
        if (DataContext is IProvideCanLeaveModule canLeaveModule)
        {
            canLeaveModule.SetIsActive(isActive);
        }

        // True means the view model refused to be left and the screen stays in front. The
        // cancellation token is not consulted.
        return isActive;
    }

    /// <summary>
    /// Handles the logoff preparation by invoking the PrepareLogoff method on the associated ViewModel if it supports it.
    /// </summary>
    public void PrepareLogoff()
    {
        // Logoff preparation is optional. A data context without the logoff contract makes this a
        // no-op.
        if (DataContext is IProvidePrepareLogoff viewModel)
        {
            viewModel.PrepareLogoff();
        }
    }
}
