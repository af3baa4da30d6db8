/*
 * Hosts the report configuration screen as a WPF user control. The view model passed to the
 * constructor becomes the DataContext, and the three lifecycle methods reach it only through that
 * property.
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
    /// Interaction logic for ReportConfigurationView.xaml
    /// </summary>
    public partial class ReportConfigurationView : UserControl, IReportConfigurationView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
    {
        public ReportConfigurationView(IReportConfigurationViewModel reportConfigurationViewModel)
        {
            InitializeComponent();
            DataContext = reportConfigurationViewModel;
        }

        #region IProvideStartOperation Implementations
        /// <summary>
        /// Returns true in every case. A view model that does not implement the initialization
        /// interface is simply not initialized.
        /// </summary>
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
            // If TryLeave returns true, this yields false, so the view model is marked inactive
            // and the caller may move on. Without a leave-capable view model, the result is false
            // and nothing is called.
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
