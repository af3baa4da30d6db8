using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.Dto.PatientManagement
{
    /// <summary>
    /// Data transfer object definition for the combined AudiologyTestResult of all AudiologyTest (and their entities attributes)
    /// of a specific test type and sequence ignoring the inner group-sequence.
    /// </summary>
    public class DtoCombinedAudiologyTestResult
    {
        /// <summary>
        /// The id of the associated patient.
        /// </summary>
        public virtual Guid PatientId { get; set; }

        /// <summary>
        /// The test type of the structure.
        /// </summary>
        public virtual int TestType { get; set; }

        /// <summary>
        /// The id of the group sequence excluded in this structure.
        /// </summary>
        public Guid SequenceGroupId { get; set; }

        /// <summary>
        /// The test sequence type of the structure.
        /// </summary>
        public virtual int TestSequenceType { get; set; }

        /// <summary>
        /// The combined test result of the left ear.
        /// </summary>
        public virtual AudiologyTestResult? LeftEarCombinedTestResult { get; set; }

        /// <summary>
        /// The combined test result of the right ear.
        /// </summary>
        public virtual AudiologyTestResult? RightEarCombinedTestResult { get; set; }
    }
}
