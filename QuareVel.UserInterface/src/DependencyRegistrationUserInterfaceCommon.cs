/*
 * Registers the shared UI services, the sub-report registry and the language-specific font
 * provider, as singletons with the given type registration service.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Services;
using QuareVel.UserInterface.Services.Reporting;

namespace QuareVel.UserInterface
{
  /// <summary>
  /// This <see cref="DependencyRegistrationUserInterfaceCommon"/> class
  /// registers services.
  /// </summary>
  public static class DependencyRegistrationUserInterfaceCommon
  {
    /// <summary>
    /// The RegisterServices method registers services.
    /// </summary>
    /// <param name="typeRegistrationService">The <see cref="ITypeRegistrationService"/> instance.</param>
    /// <exception cref="ArgumentNullException">typeRegistrationService</exception>
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
      {
        throw new ArgumentNullException(nameof(typeRegistrationService));
      }

      // A singleton matters here because the registry keeps its entries in one instance's set, so
      // separate instances would not see each other's registrations.
      typeRegistrationService.TryRegisterTypeAsSingleton<IProvideSubReportRegistrationService, SubReportRegistrationService>();
      // The font provider names a font only for Japanese and returns null otherwise.
      typeRegistrationService.TryRegisterTypeAsSingleton<IProvideLanguageSpecificFont, LanguageSpecificFontProviderService>();
    }
  }
}
