using System;

using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.TestViewer.Reflex.WindowsForms.Report;

    namespace QuareVel.TestViewer.Reflex.WindowsForms
{
    /// <summary>
    /// A static class that provides methods to register dependencies in an IoC container for the ReflexTestViewer.
    /// </summary>
    /// <remarks>
    /// This class is responsible for registering dependencies in an IoC (Inversion of Control) container for the ReflexTestViewer.
    /// The methods defined within allow for the registration of various components and services used by the ReflexTestViewer,
    /// ensuring proper instantiation and configuration of these dependencies within the application.
    /// </remarks>
    public static class DependencyRegistrationReflexViewerWindowsForms
    {
        /// <summary>
        /// Registers the test viewer for the Reflex test in a Windows Forms application.
        /// </summary>
        /// <param name="typeRegistrationService">The <see cref="ITypeRegistrationService"/> used for registering types.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="typeRegistrationService"/> is <see langword="null"/>.</exception>
        public static void RegisterTestViewerWindowsForms(ITypeRegistrationService typeRegistrationService)
        {
            // A null service is rejected up front, so a missing container fails here with the
            // parameter named rather than later inside a registration call.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // The viewer is keyed by the reflex test type signature, so it is resolved only for
            // that test type; lifetime scope gives one viewer per scope instead of a fresh one on
            // every resolve.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ITestViewer, ReflexTestViewer>(JALROVEX.Model.AudiologyTestInformation.Reflex.ReflexTestInformation.TestTypeSignature);
        }

        /// <summary>
        /// Register all <see cref="T:DevExpress.XtraReports.UI.XtraReport"/> variants required for the reflex testsystem reporting.
        /// </summary>
        /// <param name="typeRegistrationService">The <see cref="ITypeRegistrationService"/> used for registering types.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="typeRegistrationService"/> is <see langword="null"/>.</exception>
        public static void RegisterTestReports(ITypeRegistrationService typeRegistrationService)
        {
            // The same null check as viewer registration, so each method can be called on its own
            // in either order.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each report is registered as its own concrete type and per dependency, so every
            // print gets a fresh report instance and no report state carries over between prints.
            typeRegistrationService.TryRegisterTypeAsPerDependency<ReflexDetailReportA4, ReflexDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<ReflexDetailReportLetter, ReflexDetailReportLetter>();
            
            // Side-by-side reports need both paper sizes too; a size left unregistered cannot be
            // resolved when that paper size is chosen.
            typeRegistrationService.TryRegisterTypeAsPerDependency<ReflexSideBySideReportA4, ReflexSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<ReflexSideBySideReportLetter, ReflexSideBySideReportLetter>();
        }
    }
}
