/*
 * Holds the overall Abr screening result as nullable text for a report.
 */
namespace QuareVel.ScreeningReports.ReportDto
{
   public class ReportOverallScreeningInformation

   {
      public string? OverallAbrScreeningResult { get; set; }
   }
}
