using System.Threading;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

// Needed by StyleCop documentation

namespace QuareVel.ANNA.Modules.PatientManagement.Views.Comment
{
    /// <summary>
    /// Interaction logic for CommentListView.xaml
    /// </summary>
    public partial class CommentListView : UserControl, ICommentListView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommentListView"/> class.
        /// </summary>
        /// <param name="commentListViewModel">Comment list view model.</param>
        public CommentListView(ICommentListViewModel commentListViewModel)
        {
            this.InitializeComponent();
            // The view model passed in becomes the DataContext and is the only target of the
            // Start, Suspend and PrepareLogoff calls.
            this.DataContext = commentListViewModel;
        }

        #region IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff

        /// <summary>
        /// Invoke start operation.
        /// </summary>
        /// <param name="obj">the data object from the last view</param>
        /// <returns>Return true to continue operation e.g. set view active.</returns>
        public bool Start(object? obj = null)
        {
            // Start never blocks activation; initialization runs only when the view model offers
            // it.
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
            // Returns true to cancel the leave. A view model lacking IProvideCanLeaveModule always
            // lets the view be left.
            bool result = this.DataContext is IProvideCanLeaveModule provideViewModelCanLeave && !provideViewModelCanLeave.TryLeave();

            if (this.DataContext is IProvideCanLeaveModule provideViewModelIsActiveStatus)
            {
                // SetIsActive receives the veto result, so the view model stays active only when
                // it refused to be left.
                provideViewModelIsActiveStatus.SetIsActive(result);
            }

            return result;
        }

        /// <summary>
        /// Prepares the logoff.
        /// </summary>
        public void PrepareLogoff()
        {
            if (this.DataContext is IProvidePrepareLogoff logoff)
            {
                // Forwarded only when the view model implements IProvidePrepareLogoff.
                logoff.PrepareLogoff();
            }
        }
        #endregion
    }
}
