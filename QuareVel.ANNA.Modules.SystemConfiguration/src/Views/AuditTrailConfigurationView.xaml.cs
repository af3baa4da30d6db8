/*
 * Hosts the audit trail configuration screen as a WPF user control that hands its lifecycle calls
 * to the view model it was given. Start initializes the view model, Suspend asks whether the
 * screen may be left, and PrepareLogoff forwards the logoff notice.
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
    /// Interaction logic for AuditTrailConfigurationView.xaml
    /// </summary>
    public partial class AuditTrailConfigurationView : UserControl, IAuditTrailConfigurationView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
    {
        public AuditTrailConfigurationView(IAuditTrailConfigurationViewModel auditTrailConfigurationViewModel)
        {
            InitializeComponent();
            // Each lifecycle method checks DataContext for a capability interface when it runs. A
            // null view model therefore makes Start return a bare true, Suspend return false, and
            // PrepareLogoff do nothing.
            DataContext = auditTrailConfigurationViewModel;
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
            // Input is required only when a view model exists and refuses to leave. For example,
            // if TryLeave returns false, this gives true, so the view model is set active and the
            // caller is told to stay.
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
            if (DataContext is IProvidePrepareLogoff viewModel)
            {
                viewModel.PrepareLogoff();
            }
        }
        #endregion
    }
}
