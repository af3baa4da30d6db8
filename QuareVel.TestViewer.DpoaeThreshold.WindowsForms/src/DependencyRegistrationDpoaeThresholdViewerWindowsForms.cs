/*
 * Registers the DPOAE threshold viewer and its four printable reports with the type registration
 * service, through two separate entry points that each reject a null service.
 */
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.DpoaeThreshold.WindowsForms.Report;
using QuareVel.TestViewer.Contracts.Viewers;
using System;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms
{
    public static class DependencyRegistrationDpoaeThresholdViewerWindowsForms
    {
        public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The viewer is registered per lifetime scope against ITestViewer, and the DPOAE
            // threshold test type signature is passed with the mapping.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, DpoaeThresholdTestViewer>(DpoaeThresholdTestInformation.TestTypeSignature);
        }

        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each report type is mapped to itself per dependency, so it is resolved by its
            // concrete class and each resolve yields a new instance.
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeThresholdDetailReportA4, DpoaeThresholdDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeThresholdSideBySideReportA4, DpoaeThresholdSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeThresholdDetailReportLetter, DpoaeThresholdDetailReportLetter>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<DpoaeThresholdSideBySideReportLetter, DpoaeThresholdSideBySideReportLetter>();
        }
    }
}
