/*
 * Shows the same about view model through a second layout, with the same Start and Suspend
 * behaviour. Start passes its argument to the view model's initialization and returns true.
 * Suspend returns true when the view model refuses to be left.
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
/// Interaction logic for AboutViewQuareVel.xaml
/// </summary>
public partial class AboutViewQuareVel : IAboutView
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">View model.</param>
    public AboutViewQuareVel(IAboutViewModel viewModel)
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

        // The result is inverted: refusing TryLeave yields true, which blocks replacing this view,
        // and no leave-check on the view model yields false.
        var result =
            provideCanLeaveModule is not null
                ? !provideCanLeaveModule.TryLeave()
                : false;

        // Marks the module active only when it keeps the screen, and inactive once leaving is
        // allowed.
        provideCanLeaveModule?.SetIsActive(result);

        return result;
    }
}
