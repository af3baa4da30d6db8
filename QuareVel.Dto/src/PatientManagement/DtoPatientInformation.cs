namespace QuareVel.Dto.PatientManagement
{
    using CommentManagement = QuareVel.CommentManagement.Model;
    using PatientManagement = QuareVel.PatientManagement.Model;
    using RiskIndicatorManagement = QuareVel.RiskIndicatorManagement.Model;

    /// <summary>
    /// Aggregates a patient with the contacts and addresses of patient, mother and caregiver, plus
    /// comments and risk indicators. Any part may be null; the creation extensions fill in missing
    /// contacts and addresses.
    /// </summary>
    public class DtoPatientInformation
    {
        /// <summary>
        /// The patient object
        /// </summary>
        public PatientManagement.Patient Patient { get; set; }

        #region Patient Contact
        /// <summary>
        /// Either the patient or contact of the caregiver, when patient is a child,
        /// contact of the new born.
        /// </summary>
        public PatientManagement.Contact PatientContact { get; set; }

        /// <summary>
        /// Address of the patient contact; may be null until GetOrCreateAddress creates it.
        /// </summary>
        public PatientManagement.ContactAddress PatientContactAddress { get; set; }
        #endregion

        #region Mother Contact
        /// <summary>
        /// Mother contact and address; either may be null independently.
        /// </summary>
        public PatientManagement.Contact MotherContact { get; set; }

        public PatientManagement.ContactAddress MotherContactAddress { get; set; }
        #endregion

        #region Caregiver Contact
        /// <summary>
        /// Caregiver contact and address; either may be null independently.
        /// </summary>
        public PatientManagement.Contact CaregiverContact { get; set; }

        public PatientManagement.ContactAddress CaregiverContactAddress { get; set; }
        #endregion

        #region Comments
        /// <summary>
        /// All free text comments for the provided patient.
        /// No ordering is defined
        /// </summary>
        public IEnumerable<CommentManagement.FreeTextComment> FreeTextComments { get; set; }

        /// <summary>
        /// All predefined comment associations for the provided patient.
        /// No ordering is defined
        /// </summary>
        public IEnumerable<CommentManagement.PredefinedCommentAssociation> PredefinedCommentAssociations { get; set; }
        #endregion

        #region Risk Indicator
        /// <summary>
        /// All patient risk indidcator for the provided patient.
        /// No ordering is defined
        /// </summary>
        public IEnumerable<RiskIndicatorManagement.PatientRiskIndicator> PatientRiskIndicators { get; set; }
        #endregion
    }
}
