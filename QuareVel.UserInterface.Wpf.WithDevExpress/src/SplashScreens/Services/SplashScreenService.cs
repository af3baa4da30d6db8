/*
 * Wraps DXSplashScreenService from DevExpress behind the application's ISplashScreenService
 * contract. The constructor asks the injected provider for a view type once and fixes it as the
 * splash screen type, so the injected provider decides the branding. Show and Close map to show
 * and hide. SetText writes State directly on a DXSplashScreenService and otherwise calls
 * SetSplashScreenState.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;
using ISplashScreenService = QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens.ISplashScreenService;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.Services;

internal class SplashScreenService : ISplashScreenService
{
    private readonly DevExpress.Mvvm.ISplashScreenService _dxSplashScreenService;

    public SplashScreenService(IProvideSplashScreenTypeService splashScreenTypeService)
    {
        Type splashScreenViewType = splashScreenTypeService.Get();
        DXSplashScreenService newDxSplashScreenService = new()
        {
            SplashScreenType = splashScreenViewType
        };

        _dxSplashScreenService = newDxSplashScreenService;
    }

    public void Show()
        => _dxSplashScreenService.ShowSplashScreen();

    public void Close()
        => _dxSplashScreenService.HideSplashScreen();

    public void SetText(string text)
    {
        if (_dxSplashScreenService is DXSplashScreenService dxSplashScreenService)
        {
            dxSplashScreenService.State = text;
            return;
        }

        _dxSplashScreenService.SetSplashScreenState(text);
    }
}
