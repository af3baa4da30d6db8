using System.Threading;
using System.Windows;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.ViewModels.Settings;
using QuareVel.ANNA.Modules.Contracts.PatientManagement.Views.Settings;
using QuareVel.ANNA.Modules.PatientManagement.ViewModels.Config;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

// Needed by StyleCop documentation

namespace QuareVel.ANNA.Modules.PatientManagement.Views.Config
{
    /// <summary>
    /// Interaction logic for PatientSettingsView.xaml
    /// </summary>
    public partial class PatientSettingsView : IPatientSettingsView
    {
        private CancellationTokenSource? _cancellationTokenSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="PatientSettingsView"/> class.
        /// </summary>
        /// <param name="patientManagementConfigViewModel">patient management setup configuration view model.</param>
        public PatientSettingsView(IPatientSettingsViewModel patientManagementConfigViewModel)
        {
            this.InitializeComponent();
            this.DataContext = patientManagementConfigViewModel;

            // ListOrderedPatientFields is only set for the concrete view model type. Another
            // IPatientSettingsViewModel implementation gets no row-order callback from this view.
            if (patientManagementConfigViewModel is PatientSettingsViewModel localViewModel)
            {
                // The callback reads the grid at call time, so it returns the rows in the filter
                // and sort order currently on screen, not the source collection order.
                localViewModel.ListOrderedPatientFields = () =>
                    {
                        return MandatoryGroupLevels.DataController.GetAllFilteredAndSortedRows();
                    };
            }
        }

        #region IProvideStartOperation
        /// <summary>
        /// Invoke start operation.
        /// </summary>
        /// <param name="obj">the data object from the last view</param>
        /// <returns>Return true to continue operation e.g. set view active.</returns>
        public bool Start(object? obj = null)
        {
            // This synchronous start runs alongside the asynchronous initialization in the Loaded
            // handler; both paths can fire for the same view model.
            if (this.DataContext is IProvideViewModelInitialization initializeViewModel)
            {
                initializeViewModel.Initialize(obj);
            }

            return true;
        }
        #endregion

        #region IProvideSuspendOperation\
        /// <summary>
        /// Invoke suspend operation.
        /// </summary>
        /// <param name="cancellationToken">cancellation token.</param>
        /// <returns>Return true to cancel operation e.g. keep view active.</returns>
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            // True keeps the view active. It is true only if the view model supports leave checks
            // and TryLeave returns false.
            bool result = this.DataContext is IProvideCanLeaveModule provideViewModelCanLeave && !provideViewModelCanLeave.TryLeave();

            if (this.DataContext is IProvideCanLeaveModule provideViewModelIsActiveStatus)
            {
                // The active flag mirrors the veto: leaving refused means it is still active.
                provideViewModelIsActiveStatus.SetIsActive(result);
            }

            return result;
        }
        #endregion

        #region IProvidePrepareLogoff

        /// <summary>
        /// Prepares the logoff.
        /// </summary>
        public void PrepareLogoff()
        {
            if (this.DataContext is IProvidePrepareLogoff logoff)
            {
                logoff.PrepareLogoff();
            }
        }
        #endregion

        #region Start

        /// <summary>
        /// On Loaded Event (Layout updates or rendering).
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private async void OnPatientSettingsViewLoaded(object sender, RoutedEventArgs e)
        {
            // A new token source is created on every Loaded event, and Loaded can repeat when the
            // control is re-added to the visual tree. The earlier source is replaced without being
            // cancelled, so its token never fires.
            _cancellationTokenSource = new();
            if (this.DataContext is IProvideAsyncViewModelInitialization initializeViewModel)
            {
                // This is an async void event handler, so an exception thrown here is not observed
                // by any caller and goes to the dispatcher.
                await initializeViewModel.InitializeAsync(cancellationToken: _cancellationTokenSource.Token);
            }
        }
        #endregion
    }
}
