/*
 * Registers the four ASSR sub-report layouts with the supplied registration service, passing each
 * report class's static SubReportInformation: detail and side-by-side, each in A4 and Letter
 * variants.
 */
using QuareVel.TestViewer.Assr.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.Assr.WindowsForms
{
    public static class AssrSubReportRegistrationService
    {
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            subReportRegistrationService.Register(AssrDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(AssrDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(AssrSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(AssrSideBySideReportLetter.SubReportInformation);
        }
    }
}
