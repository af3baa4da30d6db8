/*
 * Wraps the user list in a WPF control bound to the injected view model, and forwards start,
 * suspend and logoff requests to it when the view model supports them.
 */
using System.Threading;
using System.Windows.Controls;

using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels;


namespace QuareVel.ANNA.Modules.UserAndProfile.Views.User
{

    public partial class UserListView : UserControl, IUserListView
    {

        public UserListView(IUserListViewModel userListViewModel)
        {
            this.InitializeComponent();

            DataContext = userListViewModel;
        }


        /// <summary>
        /// Returns true whether or not the view model supports initialization.
        /// </summary>
        public bool Start(object? obj = null)
        {
            if (DataContext is IProvideViewModelInitialization provideViewModelInitialization)
            {
                provideViewModelInitialization.Initialize(obj);
            }

            return true;
        }


        public bool Suspend(CancellationToken cancellationToken = default)
        {
            if (DataContext is IProvideCanLeaveModule provideCanLeaveModule)
            {
                // If TryLeave yields true, canNotLeave is false, the view model is marked inactive
                // and Suspend returns false, while a refusal gives the opposite values.
                var canNotLeave = !provideCanLeaveModule.TryLeave();
                provideCanLeaveModule.SetIsActive(canNotLeave);
                return canNotLeave;
            }

            return false;
        }


        public void PrepareLogoff()
        {
            // A view model without IProvidePrepareLogoff is left untouched at logoff.
            if (DataContext is IProvidePrepareLogoff provideCanLeaveModule)
            {
                provideCanLeaveModule.PrepareLogoff();
            }
        }
    }

}
