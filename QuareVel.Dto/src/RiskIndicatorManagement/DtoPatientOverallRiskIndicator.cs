using QuareVel.RiskIndicatorManagement.Model;

namespace QuareVel.Dto.RiskIndicatorManagement
{
    /// <summary>
    /// Defines the overall risk indicator for a patient.
    /// </summary>
    public class DtoPatientOverallRiskIndicator
    {
        /// <summary>
        /// The id of the patient.
        /// </summary>
        public Guid PatientId { get; set; }

        /// <summary>
        /// The overall risk indicator value type of the patient.
        /// </summary>
        public RiskIndicatorValueType? OverallRiskIndicatorValueType { get; set; }
    }
}
