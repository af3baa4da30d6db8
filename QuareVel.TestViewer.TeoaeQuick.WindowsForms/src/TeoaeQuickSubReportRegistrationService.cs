/*
 * Passes the sub-report information of the four TEOAE quick reports (detail and side-by-side, in
 * A4 and Letter) to a sub-report registration service.
 */
using QuareVel.TestViewer.TeoaeQuick.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.TeoaeQuick.WindowsForms
{
    public static class TeoaeQuickSubReportRegistrationService
    {
        /// <summary>
        /// The service is not null-checked, so a null argument fails at the first Register call.
        /// </summary>
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            subReportRegistrationService.Register(TeoaeQuickDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(TeoaeQuickDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(TeoaeQuickSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(TeoaeQuickSideBySideReportLetter.SubReportInformation);
        }
    }
}
