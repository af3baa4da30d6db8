/*
 * Registers the main report classes with the dependency container in two passes. Register binds
 * each report and view model class to itself with a lifetime scope, so it can be resolved by its
 * own type. RegisterDiagnosticReports registers the report classes again under the
 * IProvideReportService contract, keyed by ReportPaperFormat, so a caller can ask for the
 * providers of one paper format. The Default key resolves to the A4 classes.
 */
using QuareVel.IoC.Contracts.Services;
using QuareVel.Reports.MainReports.PatientDetailReport;
using QuareVel.Reports.MainReports.PatientImmittanceReport;
using QuareVel.Reports.MainReports.PatientTestsSideBySide;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.Reports.MainReports
{
    /// <summary>
    /// Internal, so only code inside this assembly can call these registration methods.
    /// </summary>
    internal static class DependencyRegistrationMainReports
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // A null service throws ArgumentNullException before any registration is attempted.
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            // Each call registers a class as its own service type, so the A4 and Letter variants
            // of a report are separate entries and each can be resolved directly.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientDetailReportA4, PatientDetailReportA4>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientDetailReportLetter, PatientDetailReportLetter>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientDetailReportViewModel, PatientDetailReportViewModel>();


            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ImmittanceReportA4, ImmittanceReportA4>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ImmittanceReportLetter, ImmittanceReportLetter>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ImmittanceReportViewModel, ImmittanceReportViewModel>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientTestsSideBySideReportA4, PatientTestsSideBySideReportA4>();
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<PatientTestsSideBySideReportLetter, PatientTestsSideBySideReportLetter>();
        }

        /// <summary>
        /// Nine keyed entries are registered, three per format, and the same concrete class can sit
        /// under more than one key; for example, PatientDetailReportA4 is registered under both A4
        /// and Default.
        /// </summary>
        public static void RegisterDiagnosticReports(ITypeRegistrationService typeRegistrationService)
        {
            // Each key (A4, Default, Letter) gets all three reports, so every report can be found
            // for any of the three formats.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, PatientDetailReportA4>(ReportPaperFormat.A4);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, PatientTestsSideBySideReportA4>(ReportPaperFormat.A4);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, ImmittanceReportA4>(ReportPaperFormat.A4);

            // Default reuses the A4 classes, so a lookup with the Default format gets A4 layouts.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, PatientDetailReportA4>(ReportPaperFormat.Default);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, PatientTestsSideBySideReportA4>(ReportPaperFormat.Default);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, ImmittanceReportA4>(ReportPaperFormat.Default);

            // Letter is the only key that maps to the Letter classes.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, PatientDetailReportLetter>(ReportPaperFormat.Letter);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, PatientTestsSideBySideReportLetter>(ReportPaperFormat.Letter);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideReportService, ImmittanceReportLetter>(ReportPaperFormat.Letter);
        }
    }
}
