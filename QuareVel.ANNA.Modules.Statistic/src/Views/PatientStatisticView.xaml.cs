using QuareVel.ANNA.Modules.Contracts.Statistic.Views;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace QuareVel.ANNA.Modules.Statistic.Views;

/// <summary>
/// Interaction logic for PatientStatisticView.xaml
/// </summary>
public partial class PatientStatisticView : UserControl, IPatientStatisticView
{
    private CancellationTokenSource? _cancellationTokenSource;

    /// <summary>
    /// Initializes a new instance of the <see cref="PatientStatisticView"/> class.
    /// </summary>
    /// <param name="patientStatisticViewModel">The view model used as data context.</param>
    public PatientStatisticView(Contracts.Statistic.ViewModels.IPatientStatisticViewModel patientStatisticViewModel)
    {
        InitializeComponent();
        // The injected view model is the data context for the bindings and for the Loaded handler.
        DataContext = patientStatisticViewModel;
    }

    /// <summary>
    /// Handles the 'Loaded' event of the view.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event data.</param>
    private async void OnPatientStatisticsViewLoaded(object sender, RoutedEventArgs e)
    {
        // A new token source is created every time the view loads. The previous one is replaced
        // without being cancelled, so a reload does not stop a load that is already running.
        _cancellationTokenSource = new CancellationTokenSource();
        // Initialize the view asynchronously
        if (DataContext is IProvideAsyncViewModelInitialization viewModel)
        {
            // Null is passed as the initialization argument, and the token is never cancelled
            // here. Exceptions from this async void handler are raised on the dispatcher.
            await viewModel.InitializeAsync(null, _cancellationTokenSource.Token);
        }
    }
}
