/*
 * Registers the Maus test viewer and its report classes with a type registration service. The two
 * static methods are independent of each other, and each throws ArgumentNullException before
 * registering anything when given no service.
 */
using QuareVel.AudiologyTestManagement.Model.Maus;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Maus.WindowsForms.Report;
using QuareVel.TestViewer.Contracts.Viewers;

namespace QuareVel.TestViewer.Maus.WindowsForms
{
    public class DependencyRegistrationMausViewerWindowsForms
    {
        public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new System.ArgumentNullException(nameof(typeRegistrationService));
            }

            // The viewer is registered for ITestViewer together with the Maus test type signature,
            // linking it to that test type.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, MausTestViewer>(
                MausTestInformation.TestTypeSignature);
        }

        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new System.ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each report is registered as its own concrete type, covering A4 and Letter for both
            // detail and side-by-side layouts.
            typeRegistrationService.TryRegisterTypeAsPerDependency<MausDetailReportA4, MausDetailReportA4>();
            
            typeRegistrationService.TryRegisterTypeAsPerDependency<MausDetailReportLetter, MausDetailReportLetter>();

            typeRegistrationService.TryRegisterTypeAsPerDependency<MausSideBySideReportA4, MausSideBySideReportA4>();

            typeRegistrationService.TryRegisterTypeAsPerDependency<MausSideBySideReportLetter, MausSideBySideReportLetter>();
        }
    }
}
