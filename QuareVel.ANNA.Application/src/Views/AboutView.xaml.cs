/*
 * Hosts the about view model as switchable content. Start forwards its argument to the view
 * model's initialization and always reports success. Suspend asks the view model whether the view
 * may be left and returns true to keep it in place.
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
/// Interaction logic for AboutView.xaml
/// </summary>
public partial class AboutView : IAboutView
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">View model.</param>
    public AboutView(IAboutViewModel viewModel)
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

        // True means the view must stay: TryLeave returning false gives true, while a view model
        // without IProvideCanLeaveModule never blocks.
        var result =
            provideCanLeaveModule is not null
                ? !provideCanLeaveModule.TryLeave()
                : false;

        // SetIsActive gets true only when leaving was refused, so the module stays marked active.
        provideCanLeaveModule?.SetIsActive(result);

        return result;
    }
}
