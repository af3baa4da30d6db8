/*
 * Maps each branding value to a DevExpress theme name and an icon pack id. If the theme is not yet
 * known to DevExpress and an assembly reference is given, the theme is registered with DevExpress
 * first. Register fills both dictionaries, and GetThemeName and GetIconPackId read them back, so a
 * branding must be registered before it is looked up.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.Core;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.Theme;
using QuareVel.UserInterface.Wpf.WithDevExpress.Model;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Theme.Services;

internal class ApplicationThemeRegistrationService<T> : IRegisterApplicationThemeService<T>
    where T : Enum
{
    /// <summary>
    /// Both dictionaries are written only together in Register, so they always hold the same
    /// branding keys.
    /// </summary>
    private readonly Dictionary<T, string> _themeRegistration = new();
    private readonly Dictionary<T, Guid> _iconPackRegistration = new();
    private readonly ILogger _logger;

    public ApplicationThemeRegistrationService(ILogFactoryService logFactoryService)
    {
        if (logFactoryService is null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _logger = logFactoryService.Create(UserInterfaceWpfDevExpressConstants.LoggerName);
    }

    public void Register(string themeName, string themeReference, Guid iconPackId, T applicationBranding)
    {
        if (string.IsNullOrWhiteSpace(themeName))
        {
            throw new ArgumentNullException(nameof(themeName));
        }

        ReadOnlyCollection<DevExpress.Xpf.Core.Theme> themes = DevExpress.Xpf.Core.Theme.Themes;
        // A theme already in the DevExpress list, or a blank reference, skips registration with
        // DevExpress; the branding mapping below is stored either way.
        if (themes?.Any(x => x?.Name == themeName) != true &&
            !string.IsNullOrWhiteSpace(themeReference))
        {
            try
            {
                DevExpress.Xpf.Core.Theme theme = new(themeName) { AssemblyName = themeReference };
                DevExpress.Xpf.Core.Theme.RegisterTheme(theme);
            }
            catch (Exception exception)
            {
                // Registration errors are logged and not rethrown, so the branding is still mapped
                // to this theme name.
                _logger.Error(
                    exception,
                    $"Failure while registering UI theme \"{themeName}\" included in \"{themeReference}\".");
            }
        }

        // Indexer assignment lets a later Register for the same branding replace its earlier theme
        // and icon pack.
        _themeRegistration[applicationBranding] = themeName;
        _iconPackRegistration[applicationBranding] = iconPackId;
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a branding that was never registered.
    /// </summary>
    public string GetThemeName(T branding)
        => _themeRegistration[branding];

    public Guid GetIconPackId(T applicationBranding)
        => _iconPackRegistration[applicationBranding];
}
