namespace QuareVel.ScreeningReports.ReportDto
{
   /// <summary>
   /// The address of a contact on the report; no report binds to its fields yet.
   /// </summary>
   public class ReportAddressInformation
   {
   }
}
