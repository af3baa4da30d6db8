/*
 * Passes the sub-report information of the four PTA report classes to a sub-report registration
 * service: the detail and side-by-side layouts, each in A4 and Letter.
 */
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.TestViewer.Pta.WindowsForms.Report;

namespace QuareVel.TestViewer.Pta.WindowsForms;

public static class PtaSubReportRegistrationService
{
    /// <summary>
    /// SubReportInformation is read through the report type names, so it is static and no report
    /// instance is created here.
    /// </summary>
    public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
    {
        subReportRegistrationService.Register(PtaDetailReportA4.SubReportInformation);
        subReportRegistrationService.Register(PtaDetailReportLetter.SubReportInformation);

        subReportRegistrationService.Register(PtaSideBySideReportA4.SubReportInformation);
        subReportRegistrationService.Register(PtaSideBySideReportLetter.SubReportInformation);
    }
}
