/*
 * Registers the sub-report information of the four Sun report classes with a sub-report
 * registration service, one Register call per class.
 */
using QuareVel.TestViewer.Sun.WindowsForms.Reports;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.Sun.WindowsForms
{
    public static class SunSubReportRegistrationService
    {
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            // Each entry is read from a static SubReportInformation member on the report class, so
            // no report instance is created here.
            subReportRegistrationService.Register(SunDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(SunDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(SunSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(SunSideBySideReportLetter.SubReportInformation);
        }
    }
}
