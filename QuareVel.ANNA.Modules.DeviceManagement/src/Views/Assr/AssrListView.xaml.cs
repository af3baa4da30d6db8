using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.DeviceManagement.Views.Assr;

public partial class AssrListView : UserControl, IAssrListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AssrListView"/> class.
    /// </summary>
    /// <param name="assrListViewModel">The view model for the ASSR list view.</param>
    /// <remarks>
    /// This constructor initializes the component and sets the data context.
    /// </remarks>
    public AssrListView(IAssrListViewModel assrListViewModel)
    {
        // Component initialization precedes DataContext so the grid and layout items exist before
        // any bindings evaluate.
        InitializeComponent();

        DataContext = assrListViewModel;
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
        // The optional start argument goes unchanged to the view model. A data context without the
        // initialization contract is skipped, and true is still returned.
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
        // TryLeave runs at most once per call. If the data context lacks the leave contract,
        // isActive is false and the screen may always be left.
        var isActive = DataContext is IProvideCanLeaveModule provideCanLeaveModule && !provideCanLeaveModule.TryLeave();

        // The result is written back so the view model and the caller see the same active state.
        if (DataContext is IProvideCanLeaveModule canLeaveModule)
        {
            canLeaveModule.SetIsActive(isActive);
        }

        // True means the view model refused to be left, so the screen stays in front. The
        // cancellation token is not used.
        return isActive;
    }

    /// <summary>
    /// Handles the logoff preparation by invoking the PrepareLogoff method on the associated ViewModel if it supports it.
    /// </summary>
    public void PrepareLogoff()
    {
        // Logoff preparation is passed on only when the view model supports it. Otherwise nothing
        // happens.
        if (DataContext is IProvidePrepareLogoff viewModel)
        {
            viewModel.PrepareLogoff();
        }
    }
}
