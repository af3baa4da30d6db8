/*
 * Registers the TEOAE diagnostic viewer and its four printable reports with the type registration
 * service, through two static methods that each throw ArgumentNullException for a null service
 * before registering anything. The viewer is registered against the ITestViewer contract keyed by
 * the test type signature. The reports are registered under their own concrete types.
 */
namespace QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms
{
     using System;

     using QuareVel.AudiologyTestManagement.Model.TeoaeDiagnostic;
     using QuareVel.TestViewer.Contracts.Viewers;
     using QuareVel.IoC.Contracts.Services;
     using QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms.Report;

     public class DependencyRegistrationTeoaeDiagnosticViewerWindowsForms
     {
          public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
          {
               if (typeRegistrationService == null)
               {
                    throw new ArgumentNullException(nameof(typeRegistrationService));
               }

               // Keying by TeoaeDiagnosticTestInformation.TestTypeSignature lets a resolver pick
               // this viewer for TEOAE diagnostic tests; the Try call's result is dropped with a
               // discard.
               _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, TeoaeDiagnosticTestViewer>(
                    TeoaeDiagnosticTestInformation.TestTypeSignature,
                    null);
          }

          public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
          {
               if (typeRegistrationService == null)
               {
                    throw new ArgumentNullException(nameof(typeRegistrationService));
               }

               // Each report is registered as itself with a per-dependency lifetime, unlike the
               // lifetime scope used for the viewer; there are A4 and Letter versions of both the
               // detail and side-by-side layouts.
               _ = typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeDiagnosticDetailReportA4, TeoaeDiagnosticDetailReportA4>();
               _ = typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeDiagnosticDetailReportLetter, TeoaeDiagnosticDetailReportLetter>();
               _ = typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeDiagnosticSideBySideReportA4, TeoaeDiagnosticSideBySideReportA4>();
               _ = typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeDiagnosticSideBySideReportLetter, TeoaeDiagnosticSideBySideReportLetter>();
          }
     }
}
