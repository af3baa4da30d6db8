/*
 * Registers the TEOAE quick viewer and its four report layouts with a type registration service.
 * The two static methods are independent of each other, and each checks its argument before
 * registering anything.
 */
using System;
using QuareVel.AudiologyTestManagement.Model.TeoaeQuick;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.TeoaeQuick.WindowsForms.Report;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.TeoaeQuick.WindowsForms
{
    public class DependencyRegistrationTeoaeQuickViewerWindowsForms
    {
        /// <summary>
        /// Registers the viewer as the ITestViewer implementation keyed by the TEOAE quick test
        /// type signature, with a lifetime-scope registration.
        /// </summary>
        public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, TeoaeQuickTestViewer>(TeoaeQuickTestInformation.TestTypeSignature);
        }

        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each report class is registered against itself rather than an interface, so it is
            // resolved by its concrete type, per dependency.
            typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeQuickDetailReportA4, TeoaeQuickDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeQuickDetailReportLetter, TeoaeQuickDetailReportLetter>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeQuickSideBySideReportA4, TeoaeQuickSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<TeoaeQuickSideBySideReportLetter, TeoaeQuickSideBySideReportLetter>();
        }
    }
}
