/*
 * Adds the SubReportInformation of the four DPOAE threshold reports (detail and side-by-side, in
 * A4 and Letter) to a sub-report registration service.
 */
using QuareVel.TestViewer.DpoaeThreshold.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms
{
    public static class DpoaeThresholdSubReportRegistrationService
    {
        /// <summary>
        /// Unlike the registration methods in the viewer's dependency registration class, this
        /// method does not check the service for null.
        /// </summary>
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            subReportRegistrationService.Register(DpoaeThresholdDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(DpoaeThresholdSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(DpoaeThresholdDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(DpoaeThresholdSideBySideReportLetter.SubReportInformation);
        }
    }
}
