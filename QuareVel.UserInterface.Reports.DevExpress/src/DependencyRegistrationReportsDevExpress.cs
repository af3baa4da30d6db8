/*
 * Registers this assembly's report services with the container through two static entry points.
 * The first hands print preview registration to the printing module. The second maps the report
 * setup, report creation, sub-report creation, side-by-side layout and default logo contracts to
 * their implementations. Both throw on a null registration service before registering anything.
 */
namespace QuareVel.UserInterface.Reports.DevExpress
{
    using System;
    using IoC.Contracts.Services;
    using Printing;
    using Contracts.Services;
    using Services;
    using UserInterface.Contracts.Reports.Services;
    using SystemConfigurationManagement.Contracts.Services;
    using AudiologyTestManagement;
    using TransducerManagement;
    using AudiologyTestManagement.Contracts.Services.AudiologyTest;
    using Configuration.Contracts.Services;
    using SystemConfigurationManagement.Model;
    using TrackingManagement.Model;

    #region Usings

    #endregion

    public class DependencyRegistrationReportsDevExpress
    {
        public static void RegisterPrintPreviewDependencies(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Print preview registration is left entirely to the printing module; no type from
            // this assembly is added here.
            DependencyRegistrationPrinting.Register(typeRegistrationService);
        }

        public static void RegisterReportsDependencies(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Every mapping here is registered with lifetime-scope lifetime, so instances resolved
            // within one lifetime scope are shared inside that scope.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISetupReportService, ReportSetupService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportCreationService, XtraReportCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSubReportCreationService, SubReportCreationService>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideSideBySideReportLayoutService, SideBySideReportLayoutService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideDefaultReportLogoService, DefaultReportLogoProviderService>();
        }
    }
}
