/*
 * Bundles the data for one patient report: the patient record, contact details, addresses and the
 * overall screening result. Every part is nullable.
 */
using DevExpress.Registrator;
using DevExpress.XtraReports.Native.Frames;

namespace QuareVel.ScreeningReports.ReportDto
{
   public class PatientAndTestReportData : DisplayNameProviderService
   {
      public ReportPatientData? Patient { get; set; }
      public ReportContactInformation? PatientContactInformation { get; set; }
      /// <summary>
      /// The mother and the caregiver each have a contact object and a separate address object,
      /// while the patient has only a contact object.
      /// </summary>
      public ReportContactInformation? MotherContactInformation { get; set; }
      public ReportAddressInformation? MotherContactAddressInformation { get; set; }
      public ReportContactInformation? CaregiverContactInformation { get; set; }
      public ReportAddressInformation? CaregiverContactAddressInformation { get; set; }
      public ReportOverallScreeningInformation? ScreeningInformation { get; set; }
      
   }
}
