/*
 * A text-only row for one test in a side-by-side subreport, where the result is text and not an
 * image.
 */
namespace QuareVel.ScreeningReports.ReportDto
{
   public class SideBySideSubReportTestDetailData
   {

      public string? TestDescription { get; set; }
      public string? TestDate { get; set; }
      public string? Result { get; set; }
      public string? Instrument { get; set; }
      public string? Examiner { get; set; }

     
   }
}
