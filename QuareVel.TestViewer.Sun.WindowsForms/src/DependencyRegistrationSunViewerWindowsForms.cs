/*
 * Registers the Sun test viewer and the four Sun report types with a type registration service,
 * each under the Sun test type signature. The two static methods share no state and can be called
 * in either order, and each throws ArgumentNullException on a null service before registering
 * anything.
 */
using System;
using QuareVel.AudiologyTestManagement.Model.Sun;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Sun.WindowsForms.Reports;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Sun.WindowsForms
{
    public class DependencyRegistrationSunViewerWindowsForms
    {
        public static void RegisterSunTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // SunTestViewer is registered against the ITestViewer contract, with the Sun test type
            // signature passed alongside it.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, SunTestViewer>(SunTestInformation.TestTypeSignature);
        }

        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService is null)
                throw new ArgumentNullException(nameof(typeRegistrationService));

            // Each report is registered as its own concrete type rather than behind an interface,
            // covering A4 and Letter variants of the detail and side-by-side reports.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<SunDetailReportA4, SunDetailReportA4>(SunTestInformation.TestTypeSignature);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<SunDetailReportLetter, SunDetailReportLetter>(SunTestInformation.TestTypeSignature);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<SunSideBySideReportA4, SunSideBySideReportA4>(SunTestInformation.TestTypeSignature);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<SunSideBySideReportLetter, SunSideBySideReportLetter>(SunTestInformation.TestTypeSignature);
        }
    }
}
