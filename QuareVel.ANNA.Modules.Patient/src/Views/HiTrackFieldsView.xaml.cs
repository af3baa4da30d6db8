/*
 * Code-behind for a field view: the constructor only builds the controls declared in the matching
 * XAML, and the class is exposed through IFieldsViewProvider.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;


namespace QuareVel.ANNA.Modules.Patient.Views {
    /// <summary>
    ///     Interaction logic for HiTrackFieldsView.xaml
    /// </summary>
    public partial class HiTrackFieldsView : UserControl, IFieldsViewProvider {
        #region Constructor

        public HiTrackFieldsView() {
            InitializeComponent();
        }

        #endregion
    }
}
