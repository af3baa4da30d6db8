using System.Globalization;

namespace QuareVel.UserInterface.Contracts.Gui.Services;

public interface IProvideLanguageSpecificFont
{
    /// <summary>
    /// Returns <see langword="null"/> when the language needs no font of its own.
    /// </summary>
    string GetFontName(CultureInfo culture);
}
