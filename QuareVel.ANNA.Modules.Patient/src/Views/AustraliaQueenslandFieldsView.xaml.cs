/*
 * Fields view registered as the IFieldsViewProvider for the TrackingSystemAustraliaQueensland
 * signature. Its constructor only loads the XAML.
 */
using QuareVel.ApplicationManagement.Model;
using System.Windows.Controls;
using QuareVel.ANNA.Modules.Contracts.Patient.ViewModels;

namespace QuareVel.ANNA.Modules.Patient.Views;

/// <summary>
/// Interaktionslogik für AustraliaQueenslandFieldsView.xaml
/// </summary>
public partial class AustraliaQueenslandFieldsView : UserControl, IFieldsViewProvider
{
    public AustraliaQueenslandFieldsView()
    {
        InitializeComponent();
    }
}
