/*
 * Registers the sub-report information of four ETF reports with a supplied service: detail and
 * side-by-side layouts, each in A4 and Letter.
 */
using QuareVel.TestViewer.Etf.WindowsForms.Report;
using QuareVel.UserInterface.Contracts.Reports.Services;

namespace QuareVel.TestViewer.Etf.WindowsForms
{
   public static class EtfSubReportRegistrationService
   {
      public static void RegisterSubReports(IProvideSubReportRegistrationService subReportRegistrationService)
      {
         // These are the same four report types that RegisterTestReports registers for resolution.
         subReportRegistrationService.Register(EtfDetailReportA4.SubReportInformation);
         subReportRegistrationService.Register(EtfDetailReportLetter.SubReportInformation);
         subReportRegistrationService.Register(EtfSideBySideReportA4.SubReportInformation);
         subReportRegistrationService.Register(EtfSideBySideReportLetter.SubReportInformation);
      }
   }
}
