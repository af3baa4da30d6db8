/*
 * Hands the sub-report information of the ABR detail report and side-by-side report, each in A4
 * and Letter layouts, to a caller-supplied registration service; one stateless static method does
 * all the work.
 */
using System;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.Abr
{
    /// <summary>
    ///     Registers reports for ABR.
    /// </summary>
    public static class AbrReportRegistrationService
    {
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            // A null service is rejected before any of the four registrations run, so nothing is
            // left partly registered.
            if (subReportRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(subReportRegistrationService));
            }

            subReportRegistrationService.Register(Reports.AbrDetailReport.AbrDetailReportA4.SubReportInformation);

            subReportRegistrationService.Register(
                Reports.AbrDetailReport.AbrDetailReportLetter.SubReportInformation);

            subReportRegistrationService.Register(Reports.SideBySideReport.AbrSideBySideReportA4.SubReportInformation);

            subReportRegistrationService.Register(
                Reports.SideBySideReport.AbrSideBySideReportLetter.SubReportInformation);
        }
    }
}
