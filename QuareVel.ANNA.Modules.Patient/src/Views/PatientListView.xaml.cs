/*
 * Shows patients in a master grid with detail sub-grids and keeps exactly one patient selected.
 * Focus changes in either grid are mapped back to a master-row patient. That patient is then
 * queued on the dispatcher as the sole selection. Start, Suspend and PrepareLogoff forward to the
 * view model when it implements the matching interface.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;

using QuareVel.ANNA.Modules.Contracts.Common;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;
using QuareVel.ANNA.Modules.Contracts.Patient.Views;
using QuareVel.ANNA.Modules.Patient.Models;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Gui.Extensions;

namespace QuareVel.ANNA.Modules.Patient.Views {
    /// <summary>
    ///     Interaction logic for PatientListView.xaml
    /// </summary>
    public partial class PatientListView : UserControl, IPatientListView, IProvideStartOperation, IProvideSuspendOperation, IProvidePrepareLogoff {
        #region Constructor

        public PatientListView(IPatientListViewModel patientListViewModel) {
            InitializeComponent();

            DataContext = patientListViewModel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The lookup runs only when the queued delegate executes, so it sees the rows as they are
        /// then. The selection is replaced by a one-element list holding whatever the lookup
        /// returns, null included; with no Dispatcher, nothing happens.
        /// </summary>
        private void SetSelectedPatientInUiThread(Func<PatientListViewItemModel> getPatient) {
            Dispatcher?.BeginInvoke(() => {
                PatientsGrid.SelectedItems = new List<object>(new[] {
                    getPatient.Invoke(),
                });
            });
        }

        /// <summary>
        /// Returns null when the focused row is not a PatientListViewItemModel, for example when
        /// nothing is focused.
        /// </summary>
        private PatientListViewItemModel GetPatientFromFocusedItem() {
            if (PatientsGrid.GetFocusedRow() is not PatientListViewItemModel patient) {
                return null;
            }

            return patient;
        }

        private void PatientsGrid_OnSelectionChanged(object sender, GridSelectionChangedEventArgs e) {
            // Multi-selection is cleared inside one Begin/EndSelection batch. The focused patient
            // is reselected asynchronously, after this event handler has returned.
            if (PatientsGrid.SelectedItems.Count > 1) {
                PatientsGrid.BeginSelection();
                PatientsGrid.UnselectAll();
                PatientsGrid.EndSelection();

                SetSelectedPatientInUiThread(GetPatientFromFocusedItem);
            }
        }

        private void PatientsGrid_OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e) {
            SetSelectedPatientInUiThread(GetPatientFromFocusedItem);
        }

        private void PatientSubItemsGrid_OnCurrentItemChanged(object sender, CurrentItemChangedEventArgs e) {
            // Maps a detail row to its parent: the sub-grid's master row handle is looked up in
            // PatientsGrid, so focusing an item inside a patient's details selects that patient.
            PatientListViewItemModel GetPatientFromSubItemGridCurrentItem() {
                var subGridControl = (GridControl) e.Source;
                var item = PatientsGrid.GetRow(subGridControl.GetMasterRowHandle());

                if (item is not PatientListViewItemModel patient) {
                    return null;
                }

                return patient;
            }

            SetSelectedPatientInUiThread(GetPatientFromSubItemGridCurrentItem);
        }

        #endregion

        #region Methods (IProvideStartOperation Members)

        /// <summary>
        /// InitializeAsync is started without being awaited, so true is returned before
        /// initialization finishes and any failure is not observed here.
        /// </summary>
        public bool Start(object obj = null) {
            (DataContext as IProvideAsyncViewModelInitialization)?.InitializeAsync(obj, CancellationToken.None);

            return true;
        }

        #endregion

        #region Method (IViewSuspendOperation Members)

        /// <summary>
        /// Same logic as the demographics view: returns the negated TryLeave result, or false when
        /// the DataContext lacks IProvideCanLeaveModule.
        /// </summary>
        public bool Suspend(CancellationToken cancellationToken = default) {
            bool isActive = !((DataContext as IProvideCanLeaveModule)?.TryLeave() ?? true);
            (DataContext as IProvideCanLeaveModule)?.SetIsActive(isActive);
            return isActive;
        }

        public void PrepareLogoff() {
            (DataContext as IProvidePrepareLogoff)?.PrepareLogoff();
        }

        #endregion
    }
}
