/*
 * Hosts the patient list grid bound to the injected view model and keeps the grid's selection to a
 * single patient. Each current-item change, in the master grid or in a detail grid, queues a
 * dispatcher call that selects the matching patient: the focused row, or the master row of the
 * detail grid. Start, Suspend and PrepareLogoff pass through to the view model only when the
 * DataContext implements the matching interface.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Patient.Views;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.Views
{
    /// <summary>
    /// Interaction logic for PatientListViewScreening.xaml
    /// </summary>
    public partial class PatientListViewScreening : UserControl, IPatientListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PatientListViewScreening"/> class.
        /// </summary>
        public PatientListViewScreening(IPatientListViewModel patientListViewModel)
        {
            InitializeComponent();

            DataContext = patientListViewModel;
        }

        private void SetSelectedPatientInUiThread(Func<PatientListViewItemModel> getPatient)
        {
            // BeginInvoke queues the selection to run after the current event finishes, and
            // getPatient is called only then, so it reads the grid as it stands at that later
            // moment.
            Dispatcher?.BeginInvoke(new Action(() => PatientsGrid.SelectedItems = new List<object> { getPatient.Invoke() }));
        }

        private PatientListViewItemModel GetPatientFromFocusedItem()
        {
            // Yields null when the focused row is not a PatientListViewItemModel.
            var patient = PatientsGrid.GetFocusedRow() as PatientListViewItemModel;
            return patient;
        }

        private void PatientsGrid_OnSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            // A selection of two or more rows is cleared in one batched update, and the focused
            // patient is selected again once the queued call runs.
            if (PatientsGrid.SelectedItems.Count > 1)
            {
                PatientsGrid.BeginSelection();
                PatientsGrid.UnselectAll();
                PatientsGrid.EndSelection();

                SetSelectedPatientInUiThread(GetPatientFromFocusedItem);
            }
        }

        private void PatientsGrid_OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            SetSelectedPatientInUiThread(GetPatientFromFocusedItem);
        }

        private void PatientSubItemsGrid_OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e)
        {
            Func<PatientListViewItemModel> getPatient = () =>
            {
                // e.Source is the detail grid that raised the event, and its master row handle
                // leads back to the owning patient row.
                var masterDetailSourceControl = (GridControl)e.Source;

                return PatientsGrid.GetRow(masterDetailSourceControl.GetMasterRowHandle()) as PatientListViewItemModel;
            };

            SetSelectedPatientInUiThread(getPatient);
        }

        #region IProvideStartOperation

        /// <summary>
        /// Starts this instance.
        /// </summary>
        /// <returns>
        /// Returns true if initialization can start, false if not.
        /// </returns>
        public bool Start(object obj = null)
        {
            if (DataContext is IProvideAsyncViewModelInitialization viewModel)
            {
                // InitializeAsync is not awaited, so Start returns true at once while
                // initialization carries on.
                viewModel.InitializeAsync(obj, CancellationToken.None);
            }

            return true;
        }

        #endregion

        #region IProvideSuspendOperation

        /// <summary>
        /// Suspends this instance.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default)
        {
            var viewModel = DataContext as IProvideCanLeaveModule;
            // The result is true only when a view model exists and TryLeave refuses, and that same
            // flag is passed to SetIsActive.
            var suspendedState = viewModel != null && !viewModel.TryLeave();

            viewModel?.SetIsActive(suspendedState);

            return suspendedState;
        }

        #endregion

        #region IProvidePrepareLogoff

        /// <summary>
        /// Perpare logoff procedure
        /// </summary>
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
