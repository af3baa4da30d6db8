/*
 * Hosts the patient demographics screen. Its behaviour lives in the DataContext, reached through
 * optional interfaces: loading triggers initialization, and suspending asks whether the module may
 * be left, then records the result back on the same object.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;

using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.Patient.Views;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.Views {
    /// <summary>
    ///     Interaction logic for PatientDemographicsView.xaml
    /// </summary>
    public partial class PatientDemographicsView : UserControl, IPatientDemographicsView, IProvideSuspendOperation {
        #region Method (IViewSuspendOperation Members)

        /// <summary>
        /// Returns the negated TryLeave result and also passes it to SetIsActive; when the
        /// DataContext lacks IProvideCanLeaveModule, the null falls back to true, so the method
        /// returns false.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default) {
            bool isActive = !((DataContext as IProvideCanLeaveModule)?.TryLeave() ?? true);
            (DataContext as IProvideCanLeaveModule)?.SetIsActive(isActive);
            return isActive;
        }

        #endregion

        #region Constructor

        public PatientDemographicsView() {
            // This static grid setting applies process-wide and is set before InitializeComponent
            // so it is already in effect when the XAML grids are created.
            DataControlBase.AllowInfiniteGridSize = true;
            InitializeComponent();
        }

        #endregion

        #region Private Event Handling (Event)

        /// <summary>
        /// Loaded can fire again whenever the control re-enters the visual tree, and each time
        /// Initialize runs with a null argument.
        /// </summary>
        private void PatientDemographicsView_OnLoaded(object sender, RoutedEventArgs e) {
            (DataContext as IProvideViewModelInitialization)?.Initialize(null);
        }

        #endregion
    }
}
