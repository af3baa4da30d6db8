namespace QuareVel.ANNA.Application;

using DevExpress.Xpf.Core;
using System.Windows;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;

/// <summary>
/// Interaction logic for RunToolWindow.xaml
/// </summary>
public partial class RunToolWindow
{
    /// <summary>
    /// Constructor
    /// </summary>
    public RunToolWindow()
    {
        this.InitializeComponent();
        this.Loaded += this.OnLoaded;
    }

    /// <summary>
    /// Is called when the view has been loaded.
    /// </summary>
    /// <param name="sender">Host of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // DataContext is not set here, so initialization only happens if a caller assigned a view
        // model implementing IProvideViewModelInitialization before Loaded.
        var viewModelInitialization = this.DataContext as IProvideViewModelInitialization;
        viewModelInitialization?.Initialize(null);
    }

    /// <summary>
    /// Close view.
    /// </summary>
    /// <param name="sender">Host of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
        // The button inside the content template closes the window.
        this.Close();
    }
}
