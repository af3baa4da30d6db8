/*
 * Registers the open generic theme services for any branding enum. The theme registration service
 * is a singleton, so the theme name and icon pack mappings it stores are shared by all later
 * lookups. The theme applier is registered per lifetime scope and reads those shared mappings when
 * it applies a branding.
 */
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Theme;
using QuareVel.UserInterface.Wpf.WithDevExpress.Theme.Services;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Theme;

internal class DependencyRegistrationApplicationTheme
{
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService.TryRegisterGenericTypeAsSingleton(
            typeof(IRegisterApplicationThemeService<>),
            typeof(ApplicationThemeRegistrationService<>),
            null,
            null);
        
        typeRegistrationService.TryRegisterGenericTypeAsLifetimeScope(
            typeof(IApplyApplicationTheme<>),
            typeof(ApplyApplicationThemeService<>),
            null,
            null);
    }
}
