namespace QuareVel.ANNA.Application;

using DevExpress.Xpf.Core;
using System.Windows;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using ViewModels;

/// <summary>
/// Interaction logic for RecoveryConsoleWindow.xaml
/// </summary>
public partial class RecoveryConsoleWindow : ThemedWindow
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="viewModel">View model.</param>
    public RecoveryConsoleWindow(RecoveryConsoleViewModel viewModel)
    {
        InitializeComponent();

        this.DataContext = viewModel;
        // The view model is initialized on Loaded instead of in the constructor, so it runs once
        // the window is part of the visual tree.
        this.Loaded += this.OnLoaded;
    }

    /// <summary>
    /// Is called when the view has loaded.
    /// </summary>
    /// <param name="sender">Host of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // A view model without IProvideViewModelInitialization is left uninitialized without
        // error.
        var viewModelInitialization = this.DataContext as IProvideViewModelInitialization;
        viewModelInitialization?.Initialize(null);
    }
}
