/*
 * Code-behind for the default fields view, a user control exposed through IFieldsViewProvider
 * whose layout lives in markup.
 */
using System.Windows;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.Views
{
    /// <summary>
    /// Interaktionslogik für DefaultFieldsView.xaml
    /// </summary>
    public partial class DefaultFieldsView : UserControl, IFieldsViewProvider
    {
        public DefaultFieldsView()
        {
            // Loads the XAML-declared elements; without this call the control would show nothing.
            this.InitializeComponent();
        }
    }
}
