/*
 * Registers the ETF test viewer and four ETF report types with a supplied type registration
 * service. The two static methods are independent and may be called in either order. Each checks
 * its argument first.
 */
using System;
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Etf.WindowsForms.Report;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.Etf.WindowsForms
{
   public class DependencyRegistrationEtfViewerWindowsForms
   {
      public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
      {
         // A null service throws ArgumentNullException before any registration is attempted.
         if (typeRegistrationService == null)
         {
            throw new ArgumentNullException(nameof(typeRegistrationService));
         }

         // Maps ITestViewer to EtfTestViewer with one instance per lifetime scope, passing the ETF
         // test type signature with the registration.
         typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, EtfTestViewer>(EtfTestInformation.TestTypeSignature);
      }

      public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
      {
         if (typeRegistrationService == null)
         {
            throw new ArgumentNullException(nameof(typeRegistrationService));
         }

         // Each report is registered as its own concrete type, per dependency, so a new instance
         // is created for each resolution.
         typeRegistrationService.TryRegisterTypeAsPerDependency<EtfDetailReportA4, EtfDetailReportA4>();
         typeRegistrationService.TryRegisterTypeAsPerDependency<EtfDetailReportLetter, EtfDetailReportLetter>();
         typeRegistrationService.TryRegisterTypeAsPerDependency<EtfSideBySideReportA4, EtfSideBySideReportA4>();
         typeRegistrationService.TryRegisterTypeAsPerDependency<EtfSideBySideReportLetter, EtfSideBySideReportLetter>();
      }
   }
}
