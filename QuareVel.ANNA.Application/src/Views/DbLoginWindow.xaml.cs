namespace QuareVel.ANNA.Application.Views;

using System;
using System.ComponentModel;
using System.Windows;
using DevExpress.Utils.CommonDialogs.Internal;
using DevExpress.Xpf.Core;
using Assembly.Contracts.Services;
using Application.ViewModels;
using System.Windows.Media.Imaging;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using UserInterface.Views.Contracts;
using UserInterface.ViewModels.Contracts;

/// <summary>
/// Interaction logic for DbLoginWindow.xaml
/// </summary>
public partial class DbLoginWindow : ThemedWindow, IDbLoginView, IDisposable
{
    private bool _isDisposed;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="viewModel">An instance of <see cref="IDbLoginViewModel"/>.</param>
    /// <param name="provideExecutingAssemblyService">An instance of <see cref="IProvideExecutingAssemblyService"/>.</param>
    public DbLoginWindow(
        IDbLoginViewModel viewModel,
        IProvideExecutingAssemblyService provideExecutingAssemblyService)
    {
        if (viewModel is null)
            throw new ArgumentNullException(nameof(viewModel));

        if (provideExecutingAssemblyService is null)
            throw new ArgumentNullException(nameof(provideExecutingAssemblyService));

        this.InitializeComponent();

        // The icon is loaded as a pack resource from the executing assembly; with no assembly name
        // the default icon is kept.
        var name = provideExecutingAssemblyService.Get().GetName().Name;
        if (!string.IsNullOrEmpty(name))
            this.Icon = new BitmapImage(new Uri($"pack://application:,,,/{name};component/Resources/database.ico"));

        this.DataContext = viewModel;

        // The view model's DialogResult is mirrored to the window because it cannot close the
        // window itself.
        if (viewModel is INotifyPropertyChanged notifyPropertyChanged)
            notifyPropertyChanged.PropertyChanged += this.OnViewModelPropertyChanged;

        this.Loaded += this.OnWindowLoaded;
    }

    /// <summary>
    /// Is called when a view model property has been changed.
    /// </summary>
    /// <param name="sender">Host of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only DbLoginWindowViewModel is read; any other view model, or a result other than OK,
        // sets DialogResult to false, which closes a modal window.
        if (e?.PropertyName?.Equals("DialogResult") == true)
            this.DialogResult = (this.DataContext as DbLoginWindowViewModel)?.DialogResult == DevExpress.Utils.CommonDialogs.Internal.DialogResult.OK;
    }

    /// <summary>
    /// Is called when the <see cref="DbLoginWindow"/> has been loaded.
    /// </summary>
    /// <param name="sender">Host of the event.</param>
    /// <param name="e">Event arguments.</param>
    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        var viewModelInitialization = this.DataContext as IProvideViewModelInitialization;
        viewModelInitialization?.Initialize(null);
    }

    /// <summary>
    /// Is called when the <see cref="DbLoginWindow"/> has been closed.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnClosed(EventArgs e)
    {
        // Closing disposes the window, which releases the handlers and the view model; a later
        // Dispose call then does nothing.
        this.Dispose(true);

        base.OnClosed(e);
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Release all used resources.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        // Repeated calls are ignored so the view model is disposed only once.
        if (_isDisposed)
            return;

        if (disposing)
        {
            this.Loaded -= this.OnWindowLoaded;

            // Unsubscribing first stops a view model that raises PropertyChanged during its own
            // disposal from setting DialogResult on the closed window.
            if (this.DataContext is INotifyPropertyChanged notifyPropertyChanged)
                notifyPropertyChanged.PropertyChanged -= this.OnViewModelPropertyChanged;

            if (this.DataContext is IDisposable disposable)
                disposable.Dispose();

            // The flag is set only on the disposing path, as there is no finalizer path to guard.
            _isDisposed = true;
        }
    }
}
