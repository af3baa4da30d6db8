/*
 * Registers the splash screen service and the three splash screen type providers in the container,
 * each with lifetime-scope registration. Each provider is registered under its own concrete type
 * rather than its interface, so resolving a provider by that type yields that provider and the
 * view type it returns.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.SplashScreens;
using QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.Services;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens;

internal static class DependencyRegistrationSplashScreen
{
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISplashScreenService, SplashScreenService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ZalrorioSplashScreenTypeProviderService, ZalrorioSplashScreenTypeProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<JaltatecSplashScreenTypeProviderService, JaltatecSplashScreenTypeProviderService>();
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVelSplashScreenTypeProviderService, QuareVelSplashScreenTypeProviderService>();
    }
}
