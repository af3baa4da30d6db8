/*
 * Holds one printable demographics record. The property names are the field names the letter
 * subreport's expression bindings read, and DisplayName gives each a readable caption for tools
 * that use component descriptors.
 */
using System;
using System.ComponentModel;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Patients
{
    public class PatientDemographicsUiData
    {
        /// <summary>
        /// This is non-nullable, and the view model always assigns it.
        /// </summary>
        [DisplayName("Patient Medical Record Number")]
        public string MedicalRecordNumber { get; set; }

        [DisplayName("Full Name")]
        public string? FullName { get; set; }

        [DisplayName("Gender")]
        public string? Gender { get; set; }

        [DisplayName("Date of Birth")]
        public DateTime? DoB { get; set; }

        [DisplayName("Additional Patient Contact")]
        public string? AdditionalContact { get; set; }

        [DisplayName("Patient Address Part 1")]
        public string? AddressLine1 { get; set; }

        [DisplayName("Patient Address Part 2")]
        public string? AddressLine2 { get; set; }

        public PatientDemographicsUiData()
        {

        }
    }
}
