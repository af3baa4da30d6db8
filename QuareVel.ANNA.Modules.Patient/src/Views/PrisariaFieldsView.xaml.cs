/*
 * Code-behind for a field view: the constructor only builds the XAML-declared controls, and the
 * class is exposed through IFieldsViewProvider.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;


namespace QuareVel.ANNA.Modules.Patient.Views {
    /// <summary>
    ///     Interaction logic for PrisariaFieldsView.xaml
    /// </summary>
    public partial class PrisariaFieldsView : UserControl, IFieldsViewProvider {
        #region Constructor

        public PrisariaFieldsView() {
            InitializeComponent();
        }

        #endregion
    }
}
