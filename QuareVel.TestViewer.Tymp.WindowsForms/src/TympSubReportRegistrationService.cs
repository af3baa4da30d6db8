/*
 * Hands the SubReportInformation exposed by each of the four tymp report classes to the sub-report
 * registration service, throwing ArgumentNullException for a null service.
 */
using System;
using QuareVel.TestViewer.Tymp.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.Tymp.WindowsForms;
public static class TympSubReportRegistrationService
{
    public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
    {
        if (subReportRegistrationService is null)
            throw new ArgumentNullException(nameof(subReportRegistrationService));

        // These four classes match those registered in
        // DependencyRegistrationTympViewerWindowsForms.RegisterTestReports, so keep both lists in
        // step.
        subReportRegistrationService.Register(TympDetailReportA4.SubReportInformation);
        subReportRegistrationService.Register(TympDetailReportLetter.SubReportInformation);

        subReportRegistrationService.Register(TympSideBySideReportA4.SubReportInformation);
        subReportRegistrationService.Register(TympSideBySideReportLetter.SubReportInformation);
    }
}
