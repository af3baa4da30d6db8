/*
 * One screening test for a patient. Its values, including date and duration, are already text, and
 * each ear's result and the grouping are images.
 */
using System.Drawing;

namespace QuareVel.ScreeningReports.ReportDto
{
   public class ReportSinglePatientScreeningResultBasicData 
   {
      public string? Type { get; set; }
      public string? Protocol { get; set; }
      public Image? LeftEarResultImage { get; set; }
      public Image? RightEarResultImage { get; set; }
      
      public string? Date { get; set; }
      public string? Duration { get; set; }
      public string? Instrument { get; set; }
      public string? Examiner { get; set; }
      public Image? GroupingImage { get; set; }

   }
}
