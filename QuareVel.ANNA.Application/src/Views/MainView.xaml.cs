/*
 * Hosts the main view model and adds logoff and quit checks to the Start and Suspend behaviour.
 * Start forwards its argument to the view model's initialization. Suspend returns true when the
 * view model refuses to be left. PrepareLogoff and AnySystemObjectionToQuit pass through to the
 * view model when it supports them.
 */
namespace QuareVel.ANNA.Application.Views;

using System.Threading;
using System.Windows.Controls;
using Modules.Contracts.Common;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using UserInterface.Views.Contracts;
using UserInterface.ViewModels.Contracts;

/// <summary>
/// Interaction logic for MainView.xaml
/// </summary>
public partial class MainView : IMainView
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">View model.</param>
    public MainView(IMainViewModel viewModel)
    {
        this.InitializeComponent();

        this.DataContext = viewModel;
    }

    /// <inheritdoc/>
    public bool Start(object obj = null)
    {
        var viewModelInitialization = this.DataContext as IProvideViewModelInitialization;
        viewModelInitialization?.Initialize(obj);

        return true;
    }

    /// <inheritdoc/>
    public bool Suspend(CancellationToken cancellationToken = default)
    {
        var provideCanLeaveModule = this.DataContext as IProvideCanLeaveModule;

        // A false TryLeave gives true, telling the caller to keep this view; a view model lacking
        // IProvideCanLeaveModule is always left.
        var result =
            provideCanLeaveModule is not null
                ? !provideCanLeaveModule.TryLeave()
                : false;

        provideCanLeaveModule?.SetIsActive(result);

        return result;
    }

    /// <inheritdoc/>
    public void PrepareLogoff()
    {
        // The call does nothing when the view model does not implement IProvidePrepareLogoff.
        if (this.DataContext is IProvidePrepareLogoff viewModel)
            viewModel.PrepareLogoff();
    }

    /// <inheritdoc/>
    public bool AnySystemObjectionToQuit()
    {
        var viewModel = this.DataContext as IMainViewModel;

        // Without a main view model there is nothing to object, so quitting is allowed.
        if (viewModel is null)
            return false;

        return viewModel.AnySystemObjectionToQuit();
    }
}
