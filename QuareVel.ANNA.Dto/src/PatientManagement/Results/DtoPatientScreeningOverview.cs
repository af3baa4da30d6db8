/*
 * Carries one patient's identity, work-list state and per-ear screening results as a mutable
 * object of auto-properties with no logic. Nullable members let absent data travel as null, while
 * the three non-nullable timestamps fall back to DateTime.MinValue when never set.
 */
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.PatientManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using System;

namespace QuareVel.ANNA.Dto.PatientManagement.Results
{
    public class DtoPatientScreeningOverview
    {
        public Guid PatientId { get; set; }

        public string MedicalRecordNumber { get; set; }

        public string LastName { get; set; }

        public string MiddleInitial { get; set; }

        public string FirstName { get; set; }

        public DateTime? DoB { get; set; }

        /// <summary>
        /// These nullable booleans have three states, so null must be handled separately from
        /// false.
        /// </summary>
        public bool? IsPatientComplete { get; set; }

        public bool? IsOnWorkingList { get; set; }

        public PatientWorkListState? IsOnWorkingListReason { get; set; }

        public RiskIndicatorValueType? OverallRiskIndicator { get; set; }

        public bool? HasComments { get; set; }

        /// <summary>
        /// Five test kinds each get a left and a right nullable result, set independently of one
        /// another.
        /// </summary>
        public AudiologyTestResult? LeftEarAbrScreeningResult { get; set; }

        public AudiologyTestResult? RightEarAbrScreeningResult { get; set; }

        public AudiologyTestResult? LeftEarDpoaeScreeningResult { get; set; }

        public AudiologyTestResult? RightEarDpoaeScreeningResult { get; set; }

        public AudiologyTestResult? LeftEarTeoaeScreeningResult { get; set; }

        public AudiologyTestResult? RightEarTeoaeScreeningResult { get; set; }

        public AudiologyTestResult? LeftEarAssrScreeningResult { get; set; }

        public AudiologyTestResult? RightEarAssrScreeningResult { get; set; }

        public AudiologyTestResult? LeftEarAepsScreeningResult { get; set; }

        public AudiologyTestResult? RightEarAepsScreeningResult { get; set; }

        public DateTime ScreeningInformationModified { get; set; }

        public DateTime PatientCreated { get; set; }

        public DateTime PatientModified { get; set; }

        /// <summary>
        /// A plain int rather than an enum, so any integer can be stored here.
        /// </summary>
        public int? WorkListRemovalReason { get; set; }

        /// <summary>
        /// The work-list change user appears as a nullable id plus separate name strings, and
        /// nothing here keeps them consistent.
        /// </summary>
        public Guid? WorkListChangeUserId { get; set; }

        public string WorkListChangeUserFirstName { get; set; }

        public string WorkListChangeUserLastName { get; set; }

        public DateTime? WorkListChangeTimeStamp { get; set; }
    }
}
