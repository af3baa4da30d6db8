/*
 * A settable record of one person's identity, contact and demographic details. Every value is
 * nullable, and the class does no formatting or validation.
 */
using System;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;

namespace QuareVel.ScreeningReports.ReportDto
{
   public class ReportContactInformation
   {
      public Guid Id { get; set; }
      public string? Title { get; set; }
      public string? Forename1 { get; set; }
      public string? Initial { get; set; }
      public string? FullName { get; set; }
      public string? Surname { get; set; }
      public string? AlsoKnownAs { get; set; }
      /// <summary>
      /// Birth date is held three ways: as text here and as the two nullable DateTime values below.
      /// Nothing in this class links them, so whoever fills it decides which ones are set and read.
      /// </summary>
      public string? DateOfBirth { get; set; }
      public DateTime? DoB { get; set; }
      public DateTime? CalculatedDateOfBirth { get; set; }
      public string? Gender { get; set; }
      /// <summary>
      /// Height and weight are text, so their units and format come from the code that fills them.
      /// </summary>
      public string? Height { get; set; }
      public string? Weight { get; set; }
      public string? BirthLocation { get; set; }
      public string? LanguageCode { get; set; }
      public string? NationalityCode { get; set; }
      public string? SocialSecurityNumber { get; set; }
      public string? EMail { get; set; }
      public string? Organisation { get; set; }
      public string? EducationLevel { get; set; }
      public string? Ethnicity { get; set; }
      public string? RaceType { get; set; }

   }
}
