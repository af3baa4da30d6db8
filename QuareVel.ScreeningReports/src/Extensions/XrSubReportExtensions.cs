/*
 * Sets a subreport's report source and skips a null subreport, but a null source is still
 * assigned.
 */
using DevExpress.XtraReports.UI;

namespace QuareVel.ScreeningReports.Extensions
{
   public static class XrSubReportExtensions
   {
      public static void AssignReportSource(this XRSubreport subReport, 
         XtraReport? reportSource)
      {
         if (subReport == null) return;
         subReport.ReportSource = reportSource;
      }
   }
}
