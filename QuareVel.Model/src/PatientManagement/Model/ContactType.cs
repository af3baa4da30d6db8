namespace QuareVel.PatientManagement.Model
{
    using System;

    /// <summary>
    /// Contact type class. It will be used for classifying a contact.
    /// </summary>
    public class ContactType
    {
        /// <summary>
        /// Gets or sets the system wide unique ID.
        /// </summary>
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the type ID of this record (it could be several records belonging to several contacts and each
        /// contact could have several records sharing the same type id).
        /// </summary>
        public virtual Guid ContactId { get; set; }

        /// <summary>
        /// Gets or sets the contact's type id. It is one of the values of the ContactRelationType.
        /// </summary>
        public virtual Nullable<ContactRelationType> Type { get; set; }

        /// <summary>
        /// Gets or sets the Code associated with the type.
        /// </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// Gets or sets a number indicating the order of the contacts shown in a list.
        /// </summary>
        public virtual Nullable<short> OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the contact type is active.
        /// </summary>
        public virtual bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the entity was created.
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the entity was modified last.
        /// </summary>
        public virtual DateTime Modified { get; set; }
    }
}
