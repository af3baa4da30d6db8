/*
 * Patient record fields for reports, covering identifiers, timestamps, consent and care details.
 * All are nullable, so a missing value stays null instead of a default.
 */
using System;

namespace QuareVel.ScreeningReports.ReportDto
{
   public class ReportPatientData 
   {
      public string? PatientRecordNumber { get; set; }
      /// <summary>
      /// This is a separate string from PatientRecordNumber, and nothing here derives one from the
      /// other.
      /// </summary>
      public string? BarCodePatientRecordNumber { get; set; }
      public string? HospitalId { get; set; }
      /// <summary>
      /// Both timestamps are nullable, so null means that no discharge or death time was set.
      /// </summary>
      public DateTime? DischargeTimeStamp { get; set; }
      public DateTime? DeceasedTimeStamp { get; set; }
      public string? NicuStatus { get; set; }
      public string? ConsentState { get; set; }
      public string? ScreeningConsent { get; set; }
      public string? TrackingConsent { get; set; }
      public string? Physician { get; set; }
      public string? Audiologist { get; set; }
      public string? NurseryType { get; set; }
      public string? RaceType { get; set; }
      public string? BirthOrder { get; set; }
      public string? Medication { get; set; }
      public int? GestationalAge { get; set; }

   }
}
