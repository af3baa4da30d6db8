/*
 * Hosts the patient home screen. The view model arrives through the constructor and becomes the
 * data context.
 */
using QuareVel.ANNA.Modules.Contracts.Patient;
using QuareVel.ANNA.Modules.Patient.Resources;
using DevExpress.Xpf.WindowsUI.Navigation;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.Patient;

/// <summary>
/// Interaktionslogik für PatientHomeView.xaml
/// </summary>
public partial class PatientHomeView : UserControl, IPatientHomeView, INavigationAware
{
    public PatientHomeView(IPatientHomeViewModel patientHomeViewModel)
    {
        this.InitializeComponent();
        DataContext = patientHomeViewModel;
    }

    /// <summary>
    /// The INavigationAware callbacks are empty, so navigation events do nothing in this view.
    /// </summary>
    public void NavigatedFrom(NavigationEventArgs e) { }
    public void NavigatedTo(NavigationEventArgs e) { }
    public void NavigatingFrom(NavigatingEventArgs e) { }
}
