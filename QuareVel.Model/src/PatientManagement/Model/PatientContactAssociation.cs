namespace QuareVel.PatientManagement.Model
{
    using System;

    /// <summary>
    /// Represents an association between a patient and a contact
    /// </summary>
    public class PatientContactAssociation
    {
        /// <summary>
        /// Gets or sets the foreign key value pointing at the patient.
        /// </summary>
        public virtual Guid PatientId { get; set; }

        /// <summary>
        /// Gets or sets the foreign key value pointing at the contact.
        /// </summary>
        public virtual Guid ContactId { get; set; }

        /// <summary>
        /// Gets or sets the relation of the contact (who, typically: parent, nurse, ...)
        /// to the patient.
        /// </summary>
        public virtual ContactRelationType RelationToPatient { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the contact was created.
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the contact was modified last.
        /// </summary>
        public virtual Nullable<DateTime> Modified { get; set; }

        /// <summary>
        /// Get the patient the contact belongs to.
        /// </summary>
        public virtual Patient Patient { get; set; }

        /// <summary>
        /// Get the contact belonging to the patient.
        /// </summary>
        public virtual Contact Contact { get; set; }
    }
}
