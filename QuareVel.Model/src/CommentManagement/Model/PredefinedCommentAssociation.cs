using System;

namespace QuareVel.CommentManagement.Model
{
    /// <summary>
    /// Attaches a predefined comment to a patient or test, given by <see cref="ReferenceId"/>.
    /// </summary>
    public class PredefinedCommentAssociation
    {
        public virtual Guid AssociationId { get; set; }

        public virtual Guid ReferenceId { get; set; }

        /// <summary>The patient the reference leads to, when known (as on a free text comment).</summary>
        public virtual Guid? PatientId { get; set; }

        /// <summary>The test the reference leads to, when it is a test comment.</summary>
        public virtual Guid? AudiologyTestInformationId { get; set; }

        public virtual Guid PredefinedCommentId { get; set; }

        public virtual Guid? UserAccountId { get; set; }

        public virtual DateTime CreationDate { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime? Modified { get; set; }
    }
}
