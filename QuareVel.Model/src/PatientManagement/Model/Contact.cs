namespace QuareVel.PatientManagement.Model
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Represents a contact that may either be a subject or a person that needs to 
    /// be notified about the result of a patient screening (often: care takers,
    /// parents, nurses, doctors).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Contact {Forename1} {Surname} {Id}")]
    public class Contact : IProvideEntityWithId
    {
        #region Fields

        /// <summary>
        /// This is the backing field for ContactToContactAddressAssociations. It has no
        /// initializer, so a new Contact starts with null rather than an empty collection.
        /// </summary>
        private ICollection<ContactToContactAddressAssociation> _contactToContactAddressAssociations;

        #endregion

        /// <summary>
        /// Gets or sets the globally unqiue ID of the contact.
        /// </summary>
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the title of the contact (Dr., Prof., Mrs., Mr., ...).
        /// </summary>
        public virtual string Title { get; set; }

        /// <summary>
        /// Gets or sets the first part of the contact's first name.
        /// </summary>
        public virtual string Forename1 { get; set; }

        /// <summary>
        /// Gets or sets the second part of the contact's first name.
        /// </summary>
        public virtual string Forename2 { get; set; }

        /// <summary>
        /// Gets or sets the intial of the contact.
        /// </summary>
        public virtual string Initial { get; set; }

        /// <summary>
        /// Gets or sets the contact's last name
        /// </summary>
        public virtual string Surname { get; set; }

        /// <summary>
        /// Gets or sets the contact's maiden name (the last name at birth).
        /// </summary>
        public virtual string MaidenName { get; set; }

        /// <summary>
        /// Gets or sets the alias the contact might also be known as.
        /// </summary>
        public virtual string AlsoKnownAs { get; set; }

        /// <summary>
        /// Gets or sets the contact's date of birth.
        /// </summary>
        public virtual DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the contact's calculated date of birth.
        /// </summary>
        public virtual DateTime? CalculatedDateOfBirth { get; set; }

        /// <summary>
        /// Gets or sets the contact's gender (m or f)
        /// </summary>
        public virtual Nullable<Gender> Gender { get; set; }

        /// <summary>
        /// Gets or sets the contact's height (e.g. 160 cm).
        /// </summary>
        public virtual string Height { get; set; }

        /// <summary>
        /// Gets or sets the contact's weight (e.g. 1000 g).
        /// </summary>
        public virtual string Weight { get; set; }

        /// <summary>
        /// Gets or sets the location the contact was born at.
        /// </summary>
        public virtual string BirthLocation { get; set; }

        /// <summary>
        /// Gets or sets the code identifying the contacts native language (assumingly defined in ISO 639-3 standard).
        /// </summary>
        public virtual string LanguageCode { get; set; }

        /// <summary>
        /// Gets or sets the code identifying the nationality of the contact (assumingly with ISO code).
        /// </summary>
        public virtual string NationalityCode { get; set; }

        /// <summary>
        /// Gets or sets the nationality of the contact if the value does not match any predefined set of values.
        /// </summary>
        public virtual string Nationality { get; set; }

        /// <summary>
        /// Gets or sets the contact's social security number.
        /// </summary>
        public virtual string SocialSecurityNumber { get; set; }

        /// <summary>
        /// Gets or sets the externally managed ID of the contact. For this
        /// case the contact originates from an external persistency
        /// system that is part of the workflow.
        /// </summary>
        public virtual string ExternalIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the contact's first email address.
        /// </summary>
        public virtual string EMail1 { get; set; }

        /// <summary>
        /// Gets or sets the contact's second email address.
        /// </summary>
        public virtual string EMail2 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 1.
        /// </summary>
        public virtual string Freetext1 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 2.
        /// </summary>
        public virtual string Freetext2 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 3.
        /// </summary>
        public virtual string Freetext3 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 4.
        /// </summary>
        public virtual string Freetext4 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 5.
        /// </summary>
        public virtual string Freetext5 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 6.
        /// </summary>
        public virtual string Freetext6 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 7.
        /// </summary>
        public virtual string Freetext7 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 8.
        /// </summary>
        public virtual string Freetext8 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 9.
        /// </summary>
        public virtual string Freetext9 { get; set; }

        /// <summary>
        /// Gets or sets the contact's free text notes, line 10.
        /// </summary>
        public virtual string Freetext10 { get; set; }

        /// <summary>
        /// Gets or sets the organisation the contact belongs to.
        /// </summary>
        public virtual string Organisation { get; set; }

        /// <summary>
        /// Gets or sets the contact's education level.
        /// </summary>
        public virtual Nullable<EducationLevel> EducationLevel { get; set; }

        /// <summary>
        /// Gets or sets the contact's ethnicity.
        /// </summary>
        public virtual Nullable<Ethnicity> Ethnicity { get; set; }

        /// <summary>
        /// Gets or sets the ID of the contact's race type
        /// </summary>
        public virtual Nullable<Guid> RaceTypeId { get; set; }

        /// <summary>
        /// Gets or sets the race type of this contact.
        /// </summary>
        public virtual RaceType RaceType { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the contact was created.
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the contact was modified last.
        /// </summary>
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// <para> Gets or sets the addresses this contact has.
        /// </para>
        /// </summary>
        public virtual ICollection<ContactToContactAddressAssociation> ContactToContactAddressAssociations
        {
            // Members are virtual so that a derived type, such as a lazy-loading proxy, can
            // override them; the same holds across this model.
            get
            {
                // Returns the stored reference itself, which may be null. Changes made through it
                // alter this contact's collection directly.
                return this._contactToContactAddressAssociations;
            }

            set
            {
                // object.Equals is true for the same reference, for both null, or when
                // value.Equals reports equality. Collection classes that don't override Equals
                // therefore match only the identical instance.
                if (object.Equals(value, this._contactToContactAddressAssociations))
                {
                    // Reassigning the collection already held changes nothing, so the field is
                    // left as is.
                    return;
                }

                // Keeps the caller's reference without copying it, so later changes to that
                // collection show here. Null is accepted and clears the addresses.
                this._contactToContactAddressAssociations = value;
            }
        }
    }
}
