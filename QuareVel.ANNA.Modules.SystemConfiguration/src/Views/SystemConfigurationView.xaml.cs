/*
 * Hosts the top-level system configuration screen as a WPF user control that relays start, suspend
 * and logoff preparation to its view model through optional capability interfaces.
 */
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.View;
using QuareVel.ANNA.Modules.Contracts.SystemConfiguration.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System.Threading;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.SystemConfiguration.Views
{
    /// <summary>
    /// Interaction logic for SystemConfigurationView.xaml
    /// </summary>
    public partial class SystemConfigurationView : UserControl, ISystemConfigurationView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
    {
        public SystemConfigurationView(ISystemConfigurationViewModel systemConfigurationViewModel)
        {
            InitializeComponent();
            // Replacing DataContext later changes which object the lifecycle methods below reach,
            // since each one casts DataContext when it runs.
            DataContext = systemConfigurationViewModel;
        }

        #region IProvideStartOperation Implementations
        public bool Start(object obj = null)
        {
            if (DataContext is IProvideViewModelInitialization viewModel)
            {
                viewModel.Initialize(obj);
            }
            return true;
        }
        #endregion

        #region IProvideSuspendOperation Implementations
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            var viewModel = DataContext as IProvideCanLeaveModule;
            // The short-circuit keeps TryLeave from running when the cast gave null. A true result
            // means the view model refused to leave and the user must respond first.
            var isUserInputRequired = viewModel != null && !viewModel.TryLeave();
            if (viewModel != null)
            {
                viewModel.SetIsActive(isUserInputRequired);
            }
            return isUserInputRequired;
        }
        #endregion

        #region IProvidePrepareLogoff Implementations
        public void PrepareLogoff()
        {
            // Logoff preparation is passed on only if the view model implements the same
            // interface; otherwise the call does nothing.
            if (DataContext is IProvidePrepareLogoff viewModel)
            {
                viewModel.PrepareLogoff();
            }
        }
        #endregion
    }
}
