/*
 * Hosts the message hub view model with the common Start, Suspend and PrepareLogoff behaviour.
 * Start passes its argument to the view model's initialization and returns true. Suspend returns
 * true when the view model refuses to be left, and it marks the module active in that case.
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
/// Interaction logic for MessageHubView.xaml
/// </summary>
public partial class MessageHubView : IMessageHubView
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">View model.</param>
    public MessageHubView(IMessageHubViewModel viewModel)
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

        // True blocks the view switch and comes only from a false TryLeave; no leave-check means
        // the view can always be replaced.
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
        // The call is skipped silently when the view model does not implement
        // IProvidePrepareLogoff.
        if (this.DataContext is IProvidePrepareLogoff viewModel)
            viewModel.PrepareLogoff();
    }
}
