// Plain stand-in for DevExpress (WPF splash screens): shows a splash window with its view model as data context, on the calling thread.
using System.Windows;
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

    public void Show()
    {
        _window ??= _createWindow();
        _window.DataContext = ViewModel;
        _window.Show();
    }

    public void Close(bool useFadeEffect = true)
    {
        _window?.Close();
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

        _window = (Window)Activator.CreateInstance(SplashScreenType);
        _window.DataContext = _viewModel;
        _window.Show();
    }

    public void HideSplashScreen()
    {
        _window?.Close();
        _window = null;
    }

    public void SetSplashScreenState(object? state) => State = state;
}
