/*
 * Switches the running application to a branding's look. It reads the theme name registered for
 * that branding and sets it as the DevExpress application theme. It then resolves the icon pack
 * service keyed by the registered icon pack id and passes that service's resource manager to the
 * icon pack applier. With ApplicationThemeRegistrationService behind the lookups, an unregistered
 * branding throws KeyNotFoundException before the theme changes.
 */
using DevExpress.Xpf.Core;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Theme;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Theme.Services;

internal class ApplyApplicationThemeService<T> : IApplyApplicationTheme<T>
    where T : Enum
{
    private readonly ITypeResolverService _typeResolverService;
    private readonly IRegisterApplicationThemeService<T> _applicationThemeRegistrationService;
    private readonly IApplyApplicationIconPackService _applyApplicationIconPackService;

    public ApplyApplicationThemeService(
        ITypeResolverService typeResolverService,
        IRegisterApplicationThemeService<T> applicationThemeRegistrationService,
        IApplyApplicationIconPackService applyApplicationIconPackService)
    {
        _typeResolverService = typeResolverService
                               ?? throw new ArgumentNullException(nameof(typeResolverService));
        _applicationThemeRegistrationService = applicationThemeRegistrationService
                                               ?? throw new ArgumentNullException(
                                                   nameof(applicationThemeRegistrationService));
        _applyApplicationIconPackService = applyApplicationIconPackService
                                           ?? throw new ArgumentNullException(
                                               nameof(applyApplicationIconPackService));
    }

    public void Apply(T branding)
    {
        String themeName = _applicationThemeRegistrationService.GetThemeName(branding);
        // The theme is set before the icon pack is resolved, so if resolving or applying the icon
        // pack fails, the new theme is already in effect.
        ApplicationThemeHelper.ApplicationThemeName = themeName;

        Guid iconPackId = _applicationThemeRegistrationService.GetIconPackId(branding);
        IProvideIconPackService iconPackService = _typeResolverService.Resolve<IProvideIconPackService>(iconPackId);
        _applyApplicationIconPackService.Apply(iconPackService.GetResourceManager());
    }
}
