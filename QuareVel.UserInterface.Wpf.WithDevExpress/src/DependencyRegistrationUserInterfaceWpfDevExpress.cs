/*
 * Registers all UI services of this assembly through one entry point. After rejecting a null
 * registration service, it passes that same service to the message box, splash screen, theme and
 * printing registrars in that order. Each registrar then adds its own bindings to the container.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Wpf.WithDevExpress.MessageBoxes;
using QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens;
using QuareVel.UserInterface.Wpf.WithDevExpress.Theme;
using QuareVel.UserInterface.Wpf.WithDevExpress.Printing;

namespace QuareVel.UserInterface.Wpf.WithDevExpress;

public static class DependencyRegistrationUserInterfaceWpfDevExpress
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        DependencyRegistrationMessageBox.Register(typeRegistrationService);
        DependencyRegistrationSplashScreen.Register(typeRegistrationService);
        DependencyRegistrationApplicationTheme.Register(typeRegistrationService);
        DependencyRegistrationPrinting.Register(typeRegistrationService);
    }
}
