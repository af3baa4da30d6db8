/*
 * Address record of a contact: two address lines, zip, city, state, country, phone numbers, fax,
 * email and a comment, with an id and creation and modification times.
 */
using System;

namespace QuareVel.PatientManagement.Model
{
    /// <summary>
    /// A postal and phone address of a contact, linked through <see cref="ContactToContactAddressAssociation"/>.
    /// </summary>
    public class ContactAddress : IProvideEntityWithId
    {
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Created and Modified are not nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public virtual DateTime Created { get; set; }

        public virtual DateTime Modified { get; set; }

        public virtual string Address1 { get; set; }

        public virtual string Address2 { get; set; }

        public virtual string Zip { get; set; }

        public virtual string City { get; set; }

        public virtual string State { get; set; }

        public virtual string Country { get; set; }

        public virtual string Phone { get; set; }

        public virtual string CellPhone { get; set; }

        public virtual string Fax { get; set; }

        public virtual string Email { get; set; }

        public virtual string Comment { get; set; }
    }
}
