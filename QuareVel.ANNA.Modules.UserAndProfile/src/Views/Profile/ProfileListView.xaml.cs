/*
 * Shows the profile list as a WPF control whose data context is the injected view model, and
 * passes host lifecycle calls on to it. The view holds no state of its own, and Start, Suspend and
 * PrepareLogoff act only on the capability interfaces the data context implements.
 */
using System.Threading;
using System.Windows.Controls;

using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels;


namespace QuareVel.ANNA.Modules.UserAndProfile.Views.Profile
{

    public partial class ProfileListView : UserControl, IProfileListView
    {

        public ProfileListView(IProfileListViewModel profileListViewModel)
        {
            this.InitializeComponent();

            // All three lifecycle methods read DataContext, so replacing it later changes which
            // view model they reach.
            DataContext = profileListViewModel;
        }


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
                // The refusal to leave is inverted here so that SetIsActive(true) keeps the view
                // model active and Suspend returns true to signal it.
                var canNotLeave = !provideCanLeaveModule.TryLeave();
                provideCanLeaveModule.SetIsActive(canNotLeave);
                return canNotLeave;
            }

            return false;
        }


        public void PrepareLogoff()
        {
            if (DataContext is IProvidePrepareLogoff provideCanLeaveModule)
            {
                provideCanLeaveModule.PrepareLogoff();
            }
        }
    }

}
