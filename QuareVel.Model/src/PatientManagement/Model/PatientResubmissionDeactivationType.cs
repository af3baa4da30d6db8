namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// Describes why patient resubmission was deactivated
    /// </summary>
    public enum PatientResubmissionDeactivationType
    {
        /// <summary>
        /// No deactivation
        /// </summary>
        None,

        /// <summary>
        /// New patient resubmission replaces old one
        /// </summary>
        NewPatientResubmission,

        /// <summary>
        /// Resubmission took place 
        /// </summary>
        NotRequiredAnymore,

        /// <summary>
        /// User forced deactivation directly on originating resubmission (opposite to system intrinsic deactivation by new patient resubmission)
        /// </summary>
        ForcedOnUserRequest,

        /// <summary>
        /// Implicit value 4. Values follow declaration order, so add new members only at the end.
        /// Reordering would renumber any values already stored.
        /// </summary>
        MultipleResubmissions
    }
}
