/*
 * Passes the sub-report information of the four Maus report classes to a sub-report registration
 * service, one Register call each, detail layouts first.
 */
namespace QuareVel.TestViewer.Maus.WindowsForms
{
    using UserInterface.Contracts.Reports.Services;
    using QuareVel.TestViewer.Maus.WindowsForms.Report;

    public static class MausSubReportRegistrationService
    {
        public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
        {
            // SubReportInformation is read through the type name, so it is a static member and no
            // report instance is created.
            subReportRegistrationService.Register(MausDetailReportA4.SubReportInformation);
            subReportRegistrationService.Register(MausDetailReportLetter.SubReportInformation);
            subReportRegistrationService.Register(MausSideBySideReportA4.SubReportInformation);
            subReportRegistrationService.Register(MausSideBySideReportLetter.SubReportInformation);
        }
    }
}
