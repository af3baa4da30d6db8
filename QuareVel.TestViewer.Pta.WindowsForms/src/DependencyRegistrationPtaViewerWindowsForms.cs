/*
 * Registers the PTA test viewer and the PTA report classes with an IoC type registration service.
 * Both methods throw ArgumentNullException on a null service before registering anything. The
 * viewer is registered per lifetime scope as ITestViewer, keyed by the PTA test type signature.
 * The reports are registered per dependency.
 */
using System;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Pta.WindowsForms.Report;

namespace QuareVel.TestViewer.Pta.WindowsForms;

public static class DependencyRegistrationPtaViewerWindowsForms
{
    public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<ITestViewer, PtaTestViewer>(PtaTestInformation.TestTypeSignature);
    }

    public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null) throw new ArgumentNullException(nameof(typeRegistrationService));

        // Each report is registered as its own concrete type. There are A4 and Letter variants of
        // both the detail layout and the side-by-side layout.
        typeRegistrationService.TryRegisterTypeAsPerDependency<PtaDetailReportA4, PtaDetailReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PtaDetailReportLetter, PtaDetailReportLetter>();

        typeRegistrationService.TryRegisterTypeAsPerDependency<PtaSideBySideReportA4, PtaSideBySideReportA4>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<PtaSideBySideReportLetter, PtaSideBySideReportLetter>(null, null, null);
    }
}
