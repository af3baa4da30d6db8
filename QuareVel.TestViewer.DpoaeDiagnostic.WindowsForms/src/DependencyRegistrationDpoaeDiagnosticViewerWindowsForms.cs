/*
 * Registers the Windows Forms DPOAE diagnostic viewer and four report types with the supplied type
 * registration service. Both static methods reject a null service before registering anything, and
 * neither relies on the other having run first.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms.Report;

namespace QuareVel.TestViewer.DpoaeDiagnostic.WindowsForms
{
    public class DependencyRegistrationDpoaeDiagnosticViewerWindowsForms
    {
        public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            // The viewer is registered under the ITestViewer contract, keyed by the DPOAE
            // diagnostic test type signature, with one instance per lifetime scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, DpoaeDiagnosticTestViewer>(DpoaeDiagnosticTestInformation.TestTypeSignature);
        }

        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

            // Each report is registered as its own concrete type, per dependency, so every
            // resolution gets a new report instance.
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeDiagnosticDetailReportA4, DpoaeDiagnosticDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeDiagnosticSideBySideReportA4, DpoaeDiagnosticSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeDiagnosticDetailReportLetter, DpoaeDiagnosticDetailReportLetter>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeDiagnosticSideBySideReportLetter, DpoaeDiagnosticSideBySideReportLetter>();
        }
    }
}
