// Plain stand-in for DevExpress (WPF splash screens): shows a splash window with its view model as data context. Each splash runs on a UI thread of its own, as in the library, so it never becomes the application's main window.
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.Core;

public class SplashScreenManager
{
    private readonly Func<Window> _createWindow;
    private Window? _window;

    private SplashScreenManager(Func<Window> createWindow, DXSplashScreenViewModel viewModel)
    {
        _createWindow = createWindow;
        ViewModel = viewModel;
    }

    public DXSplashScreenViewModel ViewModel { get; }

    public static SplashScreenManager Create(Func<Window> createWindow, DXSplashScreenViewModel viewModel) => new(createWindow, viewModel);

    public void Show() => _window ??= SplashScreenThread.Show(_createWindow, ViewModel);

    public void Close(bool useFadeEffect = true)
    {
        SplashScreenThread.Close(_window);
        _window = null;
    }
}

/// <summary>Shows a window of <see cref="SplashScreenType"/> whose data context carries the state and progress.</summary>
public class DXSplashScreenService : ViewServiceBase, ISplashScreenService
{
    private readonly DXSplashScreenViewModel _viewModel = new();
    private Window? _window;

    public Type? SplashScreenType { get; set; }

    public object? State
    {
        get => _viewModel.Status;
        set => _viewModel.Status = value;
    }

    public void ShowSplashScreen(string? documentType = null)
    {
        if (_window is not null || SplashScreenType is null)
        {
            return;
        }

        var splashScreenType = SplashScreenType;
        _window = SplashScreenThread.Show(() => (Window)Activator.CreateInstance(splashScreenType), _viewModel);
    }

    public void HideSplashScreen()
    {
        SplashScreenThread.Close(_window);
        _window = null;
    }

    public void SetSplashScreenState(object? state) => State = state;
}

/// <summary>A splash window on a new UI thread, whose dispatcher ends when the window has closed.</summary>
internal static class SplashScreenThread
{
    public static Window Show(Func<Window> createWindow, object dataContext)
    {
        Window? shownWindow = null;
        Exception? failure = null;
        using var shown = new ManualResetEventSlim();
        var thread = new Thread(() =>
        {
            try
            {
                var window = createWindow();
                window.DataContext = dataContext;
                window.Closed += (_, _) => window.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                window.Show();
                shownWindow = window;
            }
            catch (Exception exception)
            {
                failure = exception;
            }
            finally
            {
                shown.Set();
            }

            if (failure is null)
            {
                Dispatcher.Run();
            }
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        shown.Wait();
        if (failure is not null)
        {
            ExceptionDispatchInfo.Capture(failure).Throw();
        }

        return shownWindow!;
    }

    public static void Close(Window? window) => window?.Dispatcher.BeginInvoke(new Action(window.Close));
}
