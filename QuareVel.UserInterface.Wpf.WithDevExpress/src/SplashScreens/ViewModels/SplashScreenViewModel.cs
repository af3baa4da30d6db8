/*
 * Extends the DevExpress splash view model with a background image URI, set through SetValue so
 * that bound views see changes.
 */
using DevExpress.Mvvm;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.ViewModels;

internal class SplashScreenViewModel : DXSplashScreenViewModel
{
    private Uri? _backgroundLogo;
    
    public Uri? BackgroundLogo
    {
        get => _backgroundLogo;
        set => SetValue(ref _backgroundLogo, value);
    }
}
