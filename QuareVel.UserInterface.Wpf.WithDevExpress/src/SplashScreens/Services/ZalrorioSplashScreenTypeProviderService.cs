using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;
using QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.View;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.Services;

internal class ZalrorioSplashScreenTypeProviderService : IProvideSplashScreenTypeService
{
    /// <summary>
    /// Supplies the view type used to build the Zalrorio splash screen.
    /// </summary>
    public Type Get()
        => typeof(ZalrorioSplashScreen);
}
