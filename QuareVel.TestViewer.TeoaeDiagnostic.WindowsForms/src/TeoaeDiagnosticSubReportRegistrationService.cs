/*
 * Registers the sub-report information of the four TEOAE diagnostic reports with the supplied
 * service. These are the detail and side-by-side layouts, each in A4 and Letter sizes.
 */
namespace QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms
{
    using QuareVel.TestViewer.TeoaeDiagnostic.WindowsForms.Report;
    using QuareVel.UserInterface.Contracts.Reports.Services;

    public static class TeoaeDiagnosticSubReportRegistrationService
    {
        /// <summary>
        /// Unlike the dependency registration methods, this does not check the service for null, so
        /// a null argument fails at the first Register call.
        /// </summary>
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            subReportRegistrationService.Register(TeoaeDiagnosticDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(TeoaeDiagnosticDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(TeoaeDiagnosticSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(TeoaeDiagnosticSideBySideReportLetter.SubReportInformation);
        }
    }
}
