/*
 * Code-behind for a user control exposed through IFieldsViewProvider; its visual content is
 * defined in markup.
 */
using System.Windows;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.Views
{
    /// <summary>
    /// Interaktionslogik für BavariaSolronorFieldsView.xaml
    /// </summary>
    public partial class BavariaSolronorFieldsView : UserControl, IFieldsViewProvider
    {
        public BavariaSolronorFieldsView()
        {
            // Builds the element tree declared in the XAML before the control is used.
            this.InitializeComponent();
        }
    }
}
