/*
 * Ties the AEPS list view to its view model, which is set as the data context. Start initializes
 * the view model with the given argument and always reports true. Suspend returns whether the view
 * model stays active, and PrepareLogoff is forwarded. A data context missing an interface turns
 * that step into a no-op.
 */
using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.DeviceManagement.Views.Aeps;

/// <summary>The AEPS preset list; it hands start, suspend and logoff on to its view model as the other list views do.</summary>
public partial class AepsListView : UserControl, IAepsListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
    public AepsListView(IAepsListViewModel aepsListViewModel)
    {
        InitializeComponent();

        DataContext = aepsListViewModel;
    }

    public bool Start(object? obj = null)
    {
        if (DataContext is IProvideViewModelInitialization viewModel)
        {
            viewModel.Initialize(obj);
        }

        return true;
    }

    public bool Suspend(CancellationToken cancellationToken = default)
    {
        // If TryLeave returns false, isActive is true. A data context without the interface gives
        // false, and TryLeave is then never called.
        var isActive = DataContext is IProvideCanLeaveModule provideCanLeaveModule && !provideCanLeaveModule.TryLeave();

        if (DataContext is IProvideCanLeaveModule canLeaveModule)
        {
            canLeaveModule.SetIsActive(isActive);
        }

        return isActive;
    }

    public void PrepareLogoff()
    {
        if (DataContext is IProvidePrepareLogoff viewModel)
        {
            viewModel.PrepareLogoff();
        }
    }
}
