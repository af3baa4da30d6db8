namespace QuareVel.PatientManagement.Model
{
    using System;

    /// <summary>
    /// Represents an association between a contact and his addresses including
    /// the address type.
    /// </summary>
    [Serializable]
    public class ContactToContactAddressAssociation
    {
        /// <summary>
        /// Gets or sets the foreign key value pointing at a contact.
        /// </summary>
        public virtual Guid ContactId { get; set; }

        /// <summary>
        /// Gets or sets the foreign key value pointing at a contact address.
        /// </summary>
        public virtual Guid ContactAddressId { get; set; }

        /// <summary>
        /// Gets or sets the contacts address type.
        /// </summary>
        public virtual AddressType AddressType { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the contact was created.
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the contact was modified last.
        /// </summary>
        public virtual Nullable<DateTime> Modified { get; set; }

        /// <summary>
        /// Get the contact this address belongs to.
        /// </summary>
        public virtual Contact Contact { get; set; }

        /// <summary>
        /// Get the adress belonging to the contact.
        /// </summary>
        public virtual ContactAddress ContactAddress { get; set; }
    }
}
