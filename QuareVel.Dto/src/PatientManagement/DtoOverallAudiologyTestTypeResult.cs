using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;

namespace QuareVel.Dto.PatientManagement
{
    /// <summary>
    /// Defines the overall audiology test type result for a single patient.
    /// The overall result holds the result of the LAST AUDIOLOGY TEST based on the beginning date/time of the last test
    /// regarding a specific <see cref="AudiologyTestTypeData.TestType" />.
    /// </summary>
    public class DtoOverallAudiologyTestTypeResult
    {
        /// <summary>
        /// The id of the patient.
        /// </summary>
        public Guid PatientId { get; set; }

        /// <summary>
        /// The test type.
        /// </summary>
        public TestType TestType { get; set; }

        /// <summary>
        /// The audiology test type as combined test result (for each ear).
        /// </summary>
        public AudiologyTestResult? LeftEarTestResult { get; set; }

        /// <summary>
        /// The audiology test type as combined test result (for each ear).
        /// </summary>
        public AudiologyTestResult? RightEarTestResult { get; set; }
    }
}
