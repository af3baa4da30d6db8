/*
 * Registers the Magic screen test viewer and its report classes with a type-registration service.
 * RegisterTestViewerWindowsForms binds ITestViewer to MagicScreenTestViewer, keyed by the
 * MagicScreenTestInformation test type signature. RegisterTestReports registers the detail and
 * side-by-side reports, each in A4 and Letter layout. Both methods throw ArgumentNullException for
 * a null service before registering anything.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.MagicScreen.WindowsForms.Report;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.MagicScreen.WindowsForms
{
    public class DependencyRegistrationMagicScreenViewerWindowsForms
    {
        public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The signature key ties this viewer to Magic screen tests, so a resolver choosing
            // among several ITestViewer registrations can pick it by test type.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, MagicScreenTestViewer>(AudiologyTestManagement.Model.Magic.Screen.MagicScreenTestInformation.TestTypeSignature);
        }

        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each report is registered as its own type rather than behind an interface, so
            // callers resolve it by its concrete class.
            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicScreenDetailReportA4, MagicScreenDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicScreenDetailReportLetter, MagicScreenDetailReportLetter>();

            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicScreenSideBySideReportA4, MagicScreenSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<MagicScreenSideBySideReportLetter, MagicScreenSideBySideReportLetter>();
        }
    }
}
