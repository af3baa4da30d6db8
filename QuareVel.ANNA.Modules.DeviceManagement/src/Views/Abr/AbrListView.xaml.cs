/*
 * Connects the ABR list view to its view model, which the constructor sets as the data context.
 * Start passes its argument to the view model's Initialize and always returns true. Suspend asks
 * the view model whether the module may be left, and PrepareLogoff is passed on. Each step is
 * skipped when the data context lacks the matching interface.
 */
using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.DeviceManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.DeviceManagement.Views.Abr;

/// <summary>The ABR preset list; it hands start, suspend and logoff on to its view model as the other list views do.</summary>
public partial class AbrListView : UserControl, IAbrListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
{
    public AbrListView(IAbrListViewModel abrListViewModel)
    {
        InitializeComponent();

        DataContext = abrListViewModel;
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
        // The result is true only when the view model refuses TryLeave. The same value is then
        // given to SetIsActive and returned.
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
