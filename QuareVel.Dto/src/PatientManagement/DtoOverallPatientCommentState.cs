namespace QuareVel.Dto.PatientManagement
{
    /// <summary>
    /// Overall patient comment stat data transfer object definition.
    /// </summary>
    public class DtoOverallPatientCommentState
    {
        /// <summary>
        /// The unique patient id of the patient.
        /// </summary>
        public Guid PatientId { get; set; }

        /// <summary>
        /// The flag, that determines if a patient has a comment.
        /// </summary>
        public bool HasComment { get; set; }
    }
}
