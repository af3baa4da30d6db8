/*
 * Registers the tymp test viewer and its four report classes with the supplied type registration
 * service. The two static methods are separate entry points, and each throws ArgumentNullException
 * for a null service before registering anything.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Tymp.WindowsForms.Report;

namespace QuareVel.TestViewer.Tymp.WindowsForms;
public class DependencyRegistrationTympViewerWindowsForms
{
    public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // The viewer is registered against the ITestViewer contract with a lifetime-scope
        // lifetime, keyed by the tymp test type signature.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, TympTestViewer>(TympTestInformation.TestTypeSignature);
    }

    public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
            throw new ArgumentNullException(nameof(typeRegistrationService));

        // Each report is registered as its own concrete type with a per-dependency lifetime,
        // covering detail and side-by-side layouts on A4 and Letter paper.
        typeRegistrationService.TryRegisterTypeAsPerDependency<TympDetailReportA4, TympDetailReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<TympDetailReportLetter, TympDetailReportLetter>();

        typeRegistrationService.TryRegisterTypeAsPerDependency<TympSideBySideReportA4, TympSideBySideReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<TympSideBySideReportLetter, TympSideBySideReportLetter>();
    }
}
