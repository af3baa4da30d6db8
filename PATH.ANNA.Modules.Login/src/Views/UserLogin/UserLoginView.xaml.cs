/*
 * Login control whose data context is the injected login view model. Start hands its parameter to
 * the view model's Initialize when the view model supports initialization, which is where auto
 * login runs.
 */
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Login.View;
using QuareVel.ANNA.Modules.Contracts.Login.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.Login.Views.UserLogin;

public partial class UserLoginView : UserControl, IUserLoginView, IProvideStartOperation
{
    #region Constructors

    public UserLoginView(IUserLoginViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;
    }

    #endregion Constructors

    #region IStartableView
    public bool Start(object obj = null)
    {
        if (DataContext is IProvideViewModelInitialization vm)
        {
            vm.Initialize(obj);
        }
        // Returns true whether or not initialization ran.
        return true;
    }
    #endregion IStartableView
}
