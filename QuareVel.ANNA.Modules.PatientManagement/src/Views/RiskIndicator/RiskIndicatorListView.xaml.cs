using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

// Needed by StyleCop documentation

namespace QuareVel.ANNA.Modules.PatientManagement.Views.RiskIndicator
{
    /// <summary>
    /// Interaction logic for RiskIndicatorListView.xaml
    /// </summary>
    public partial class RiskIndicatorListView : UserControl, IRiskIndicatorListView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RiskIndicatorListView"/> class.
        /// </summary>
        /// <param name="riskIndicatorListViewModel">Risk indicator list view model.</param>
        public RiskIndicatorListView(IRiskIndicatorListViewModel riskIndicatorListViewModel)
        {
            this.InitializeComponent();
            // The Start, Suspend and PrepareLogoff methods all read the view model back from
            // DataContext, so replacing DataContext redirects them.
            this.DataContext = riskIndicatorListViewModel;
        }

        #region IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff

        /// <summary>
        /// Invoke start operation.
        /// </summary>
        /// <param name="obj">the data object from the last view</param>
        /// <returns>Return true to continue operation e.g. set view active.</returns>
        public bool Start(object? obj = null)
        {
            // A view model without the initialization interface is skipped, yet Start still
            // returns true and the view is activated.
            if (this.DataContext is IProvideViewModelInitialization initializeViewModel)
            {
                initializeViewModel.Initialize(obj);
            }

            return true;
        }

        /// <summary>
        /// Invoke suspend operation.
        /// </summary>
        /// <param name="cancellationToken">cancellation token.</param>
        /// <returns>Return true to cancel operation e.g. keep view active.</returns>
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            // Here true means "stay". It is true only when the view model can veto leaving and
            // TryLeave refuses, and a view model without IProvideCanLeaveModule never blocks.
            bool result = this.DataContext is IProvideCanLeaveModule provideViewModelCanLeave && !provideViewModelCanLeave.TryLeave();

            if (this.DataContext is IProvideCanLeaveModule provideViewModelIsActiveStatus)
            {
                // The view model is told it stays active exactly when leaving was refused.
                provideViewModelIsActiveStatus.SetIsActive(result);
            }

            return result;
        }

        /// <summary>
        /// Prepares the logoff.
        /// </summary>
        public void PrepareLogoff()
        {
            // Logoff preparation is optional; a view model without the interface is ignored.
            if (this.DataContext is IProvidePrepareLogoff logoff)
            {
                logoff.PrepareLogoff();
            }
        }
        #endregion
    }
}
