/*
 * Registers the sub-report descriptions of the detail and side-by-side reports, each in A4 and
 * Letter form, with a registration service that the caller passes in.
 */
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.TestViewer.Basd.WindowsForms.Report;

namespace QuareVel.TestViewer.Basd.WindowsForms
{
  public static class BasdSubReportRegistrationService
  {
    public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
    {
      // There is one registration for each report layout and paper size; a null service would
      // throw on this first call.
      subReportRegistrationService.Register(BasdDetailReportA4.SubReportInformation);
      subReportRegistrationService.Register(BasdDetailReportLetter.SubReportInformation);
      subReportRegistrationService.Register(BasdSideBySideReportA4.SubReportInformation);
      subReportRegistrationService.Register(BasdSideBySideReportLetter.SubReportInformation);
    }
  }
}
