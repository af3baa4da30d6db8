/*
 * Registers the Windows Forms Ust viewer and the four Ust report classes with a type registration
 * service supplied by the caller. The two static methods share no state and can be called in
 * either order. Each one rejects a null service before registering anything.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model.Ust;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Ust.WindowsForms.Report;

namespace QuareVel.TestViewer.Ust.WindowsForms
{
    /// <summary>
    /// Dependency registration for Ust-Viewer within Windows Forms environment
    /// </summary>
    public class DependencyRegistrationUstViewerWindowsForms
    {
        /// <summary>
        /// Register test viewer for window-forms
        /// </summary>
        public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException("typeRegistrationService");
            }

            // UstTestViewer is registered under the ITestViewer contract and is passed
            // UstTestInformation.TestTypeSignature, which links this viewer to the Ust test type.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, UstTestViewer>(UstTestInformation.TestTypeSignature, null);
        }

        /// <summary>
        /// Register test reports
        /// </summary>
        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException("typeRegistrationService");
            }

            // Each report class is registered as its own type rather than behind an interface.
            // Together the four cover the detail and side-by-side layouts in both A4 and Letter
            // page sizes.
            typeRegistrationService.TryRegisterTypeAsPerDependency<UstDetailReportA4, UstDetailReportA4>(null);
            typeRegistrationService.TryRegisterTypeAsPerDependency<UstDetailReportLetter, UstDetailReportLetter>(null);
            typeRegistrationService.TryRegisterTypeAsPerDependency<UstSideBySideReportA4, UstSideBySideReportA4>(null);
            typeRegistrationService.TryRegisterTypeAsPerDependency<UstSideBySideReportLetter, UstSideBySideReportLetter>(null);
        }
    }
}
