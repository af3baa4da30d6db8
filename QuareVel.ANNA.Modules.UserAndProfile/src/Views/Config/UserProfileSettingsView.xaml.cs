/*
 * Presents the user-profile settings screen as a WPF control bound to the injected view model, and
 * relays the host's start, suspend and logoff calls to that view model. Each relay tests the data
 * context for an optional capability interface and skips the call when the view model lacks it.
 */
using System.Threading;
using System.Windows.Controls;

using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.Views.Settings;
using QuareVel.ANNA.Modules.Contracts.UserAndProfile.ViewModels.Settings;


namespace QuareVel.ANNA.Modules.UserAndProfile.Views.Config
{

    public partial class UserProfileSettingsView : UserControl, IUserProfileSettingsView
    {

        public UserProfileSettingsView(IUserProfileSettingsViewModel userProfileConfigViewModel)
        {
            this.InitializeComponent();

            DataContext = userProfileConfigViewModel;
        }


        /// <summary>
        /// Always reports success, and obj is passed to the view model's Initialize unchanged,
        /// including when it is null.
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
                // A true result means leaving was refused. If TryLeave returns false, canNotLeave
                // is true, the view model stays active and Suspend returns true. Without the
                // capability the view never blocks.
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
