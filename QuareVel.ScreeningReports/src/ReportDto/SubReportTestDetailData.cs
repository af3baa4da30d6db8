/*
 * One test row for a subreport. Its values are already text, with a left-ear and a right-ear
 * result image beside an ear name.
 */
using System.Drawing;

namespace QuareVel.ScreeningReports.ReportDto
{
   public class SubReportTestDetailData
   {
    
      public string? Type { get; set; }
      public string? Protocol { get; set; }
      public string? TestDate { get; set; }
      public Image? LeftEarResultImage { get; set; }
      public Image? RightEarResultImage { get; set; }
      public string? EarName { get; set; }
      public string? Instrument { get; set; }
      public string? Examiner { get; set; }

      
   }
}
