/*
 * Registers the BASD viewer and its reports with the supplied type registration service, and each
 * of the two methods throws ArgumentNullException when that service is null.
 */
using System;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Basd.WindowsForms.Report;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Basd.WindowsForms
{
  /// <summary>
  ///   A static class to provide the registration process for all dependency injection types.
  /// </summary>
  public static class DependencyRegistrationBasdViewerWindowsForms
  {
    public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
        throw new ArgumentNullException(nameof(typeRegistrationService));
      // The viewer is registered under ITestViewer with the BASD test type signature as its key,
      // and with lifetime-scope lifetime.
      typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, BasdTestViewer>(BasdTestInformation.TestTypeSignature);
    }

    public static void RegisterReports(ITypeRegistrationService typeRegistrationService)
    {
      if (typeRegistrationService == null)
      {
        throw new ArgumentNullException(nameof(typeRegistrationService));
      }
      // Each of the four reports is registered as its own concrete type rather than through an
      // interface, with per-dependency lifetime.
      typeRegistrationService.TryRegisterTypeAsPerDependency<BasdDetailReportA4, BasdDetailReportA4>();
      typeRegistrationService.TryRegisterTypeAsPerDependency<BasdDetailReportLetter, BasdDetailReportLetter>();
      typeRegistrationService.TryRegisterTypeAsPerDependency<BasdSideBySideReportA4, BasdSideBySideReportA4>();
      typeRegistrationService.TryRegisterTypeAsPerDependency<BasdSideBySideReportLetter, BasdSideBySideReportLetter>();
    }
  }
}
