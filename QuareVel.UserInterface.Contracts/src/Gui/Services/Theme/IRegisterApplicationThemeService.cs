/*
 * Declares registering a theme name, reference and icon pack id for a branding, then looking name
 * and id up by branding.
 */
using System;

namespace QuareVel.UserInterface.Contracts.Gui.Services.Theme;

public interface IRegisterApplicationThemeService<T>
{
    void Register(string themeName, string themeReference, Guid iconPackId, T applicationBranding);

    string GetThemeName(T branding);

    Guid GetIconPackId(T applicationBranding);
}
