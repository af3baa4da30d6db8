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

        public virtual Guid PredefinedCommentId { get; set; }

        public virtual Guid? UserAccountId { get; set; }

        public virtual DateTime CreationDate { get; set; }

        public virtual DateTime Created { get; set; }

        public virtual DateTime? Modified { get; set; }
    }
}
