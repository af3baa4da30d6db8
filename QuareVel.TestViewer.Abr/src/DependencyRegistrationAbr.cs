/*
 * Wires the ABR module into a type registration service through two independent static entry
 * points. Register passes the same service first to the ABR service registrations and then to the
 * UI registrations. RegisterTestReports registers the detail, test-details, short-test-details and
 * side-by-side report classes, in A4 and Letter layouts, each as its own concrete type. Neither
 * method keeps state, and both reject a null service before registering anything.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Abr.Reports.AbrDetailReport;
using QuareVel.TestViewer.Abr.Reports.SideBySideReport;
using QuareVel.TestViewer.Abr.Services;
using QuareVel.TestViewer.Abr.Viewer;

namespace QuareVel.TestViewer.Abr
{
    /// <summary>
    ///     Registrations of all services and UI components for ABR.
    /// </summary>
    public static class DependencyRegistrationAbr
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Services are registered before UI components, and the UI registration receives the
            // same service instance only after this call returns.
            DependencyRegistrationAbrServices.RegisterServices(typeRegistrationService);
            DependencyRegistrationsAbrUi.Register(typeRegistrationService);
        }

        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each of the eight report types is mapped to itself, so it is resolved by its
            // concrete class rather than through an interface.
            typeRegistrationService.TryRegisterTypeAsPerDependency<AbrDetailReportA4, AbrDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<AbrDetailReportLetter, AbrDetailReportLetter>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<AbrTestDetailsSubReportA4, AbrTestDetailsSubReportA4>();

            typeRegistrationService
                .TryRegisterTypeAsPerDependency<AbrTestDetailsSubReportLetter, AbrTestDetailsSubReportLetter>();

            typeRegistrationService
                .TryRegisterTypeAsPerDependency<AbrShortTestDetailsSubReportA4, AbrShortTestDetailsSubReportA4>();

            typeRegistrationService
                .TryRegisterTypeAsPerDependency<AbrShortTestDetailsSubReportLetter, AbrShortTestDetailsSubReportLetter>();

            typeRegistrationService.TryRegisterTypeAsPerDependency<AbrSideBySideReportA4, AbrSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<AbrSideBySideReportLetter, AbrSideBySideReportLetter>();
        }
    }
}
