/*
 * Registers the sub-report information of the four Magic screen reports, detail and side-by-side
 * in A4 and Letter layout, with a sub-report registration service.
 */
using QuareVel.TestViewer.MagicScreen.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.MagicScreen.WindowsForms
{
    public static class MagicScreenSubReportRegistrationService
    {
        /// <summary>
        /// A null service throws NullReferenceException at the first Register call.
        /// </summary>
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            subReportRegistrationService.Register(MagicScreenDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(MagicScreenDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(MagicScreenSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(MagicScreenSideBySideReportLetter.SubReportInformation);
        }
    }
}
