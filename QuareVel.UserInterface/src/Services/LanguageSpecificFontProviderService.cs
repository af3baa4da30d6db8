using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.UserInterface.Services
{
  /// <summary>
  /// This <see cref="LanguageSpecificFontProviderService"/> is responsible for providing language specific fonts.
  /// </summary>
  /// <remarks>
  /// This service is essential when using fonts within a container, such as passing XML session to a report. This
  /// service has to get initialized first, thus the sorting of services within the service collection should
  /// reflect this requirement. Otherwise fonts will not be rendered correctly within the report.
  /// </remarks>
  /// <seealso cref="IProvideLanguageSpecificFont"/>
  internal class LanguageSpecificFontProviderService : IProvideLanguageSpecificFont
  {
    /// <summary>
    /// The GetFontName method returns the font name for the specified <see cref="System.Globalization.CultureInfo"/>.
    /// </summary>
    /// <param name="culture">The <see cref="System.Globalization.CultureInfo"/> for the font to retrieve.</param>
    /// <returns>The font name or <see langword="null" /> if there are no language specific fonts.</returns>
    /// <exception cref="System.ArgumentNullException">culture</exception>
    public string GetFontName(System.Globalization.CultureInfo culture)
    {
      // A null culture is rejected rather than treated as "no language specific font".
      if (culture == null)
      {
        throw new System.ArgumentNullException(nameof(culture));
      }

      // Only the two-letter language is compared, so every Japanese culture, whatever its region,
      // gets the same font.
      switch (culture.TwoLetterISOLanguageName)
      {
        case "ja":
          return "MS Mincho";
      }

      // Null signals that the caller keeps its default font; every language other than Japanese
      // ends here.
      return null;
    }
  }
}
