/*
 * Holds a patient record read from the external system, with an optional birth date and gender,
 * which the converter service maps onto a Patient.
 */
using System;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.Nora.Connectivity.Model
{
    public class NoraPatientEntity : ObservableEntity
    {
        /// <summary>
        /// This int is kept apart from PatientId, the Guid that is handed to patient creation.
        /// </summary>
        public int NoahPatientId { get; set; }

        public System.Guid PatientId { get; set; }

        public string PatientLastName { get; set; }

        public string PatientFirstName { get; set; }

        public string PatientMiddleName { get; set; }

        public DateTime? PatientDoB { get; set; }

        public Gender? Gender { get; set; }

        public string SocialSecurityNumber { get; set; }
    }
}
