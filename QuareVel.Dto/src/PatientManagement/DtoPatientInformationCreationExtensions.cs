namespace QuareVel.Dto.PatientManagement
{
    using PatientManagement = QuareVel.PatientManagement.Model;

    /// <summary>
    /// Lazy creation helpers: each fills a missing slot on the DTO in place and returns the
    /// existing or new object.
    /// </summary>
    public static class DtoPatientInformationCreationExtensions
    {
        #region IPatientInformation
        /// <summary>
        /// Returns the patient object based on the provided data-transfer-object <see cref="DtoPatientInformation" />
        /// and ensures that the patient <see cref="DtoPatientInformation.Patient" />
        /// and patient contact <see cref="DtoPatientInformation.PatientContact" /> are non null.
        /// </summary>
        /// <param name="primaryId">
        /// If set, the primary id <see cref="PatientManagement.Patient.Id" /> of the patient gets updated.
        /// </param>
        /// <param name="firstName">The forename of patient contact <see cref="DtoPatientInformation.PatientContact" />.</param>
        /// <param name="lastName">The surname of patient contact <see cref="DtoPatientInformation.PatientContact" />.</param>
        /// <returns>
        /// The patient object.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="dtoPatientInformation" /> is null.
        /// </exception>
        public static PatientManagement.Patient GetOrCreatePatientWithContact(
            this DtoPatientInformation dtoPatientInformation, Guid? primaryId = null, string firstName = null, string lastName = null)
        {
            // The exception is thrown without a parameter name.
            if (dtoPatientInformation is null)
            {
                throw new ArgumentNullException();
            }

            if (dtoPatientInformation.Patient is null)
            {
                dtoPatientInformation.Patient = new PatientManagement.Patient();
            }

            // Only a non-null id overwrites the patient id; otherwise an existing id is kept.
            if (primaryId != null)
            {
                dtoPatientInformation.Patient.Id = primaryId.Value;
            }

            // Also creates a missing patient address; only non-null names overwrite the contact's
            // names, so calling with no names keeps those of an existing patient contact.
            GetOrCreateContact(dtoPatientInformation, PatientManagement.ContactRelationType.Patient, firstName, lastName);

            return dtoPatientInformation.Patient;
        }

        /// <summary>
        /// Returns the contact for the given relation, creating and storing it when missing. Then
        /// it sets forename, surname and date of birth from the non-null arguments; omitted
        /// arguments keep those fields of an existing contact.
        /// </summary>
        public static PatientManagement.Contact GetOrCreateContact(this DtoPatientInformation dtoPatientInformation, PatientManagement.ContactRelationType contactRelationType, string firstName = null, string lastName = null, DateTime? dob = null, bool createMissingAddress = true)
        {
            if (dtoPatientInformation is null)
            {
                throw new ArgumentNullException();
            }

            PatientManagement.Contact contact;
            switch (contactRelationType)
            {
                case PatientManagement.ContactRelationType.Patient:
                    if (dtoPatientInformation.PatientContact is null)
                    {
                        dtoPatientInformation.PatientContact = contact = new PatientManagement.Contact();
                    }
                    else
                    {
                        contact = dtoPatientInformation.PatientContact;
                    }

                    break;

                case PatientManagement.ContactRelationType.BirthMother:
                    if (dtoPatientInformation.MotherContact is null)
                    {
                        dtoPatientInformation.MotherContact = contact = new PatientManagement.Contact();
                    }
                    else
                    {
                        contact = dtoPatientInformation.MotherContact;
                    }

                    break;

                case PatientManagement.ContactRelationType.PreferredContact:
                    if (dtoPatientInformation.CaregiverContact is null)
                    {
                        dtoPatientInformation.CaregiverContact = contact = new PatientManagement.Contact();
                    }
                    else
                    {
                        contact = dtoPatientInformation.CaregiverContact;
                    }

                    break;

                // Other relation types get a new contact that is not stored on the DTO, so later
                // calls never return the same instance.
                default:
                    contact = new PatientManagement.Contact();
                    break;
            }

            // The address call only creates a missing address; an existing address keeps its values.
            if (createMissingAddress)
            {
                var existingAddress = contactRelationType == PatientManagement.ContactRelationType.Patient ? dtoPatientInformation.PatientContactAddress
                    : contactRelationType == PatientManagement.ContactRelationType.BirthMother ? dtoPatientInformation.MotherContactAddress
                    : contactRelationType == PatientManagement.ContactRelationType.PreferredContact ? dtoPatientInformation.CaregiverContactAddress
                    : null;
                if (existingAddress is null)
                {
                    dtoPatientInformation.GetOrCreateAddress(contactRelationType);
                }
            }

            // Values are assigned after the address step and overwrite existing contents; null
            // arguments keep them.
            contact.Forename1 = firstName ?? contact.Forename1;
            contact.Surname = lastName ?? contact.Surname;
            contact.DateOfBirth = dob ?? contact.DateOfBirth;

            return contact;
        }

        /// <summary>
        /// Mirrors GetOrCreateContact for addresses. Address1, Zip and City are overwritten with
        /// the non-null arguments, and null arguments keep them.
        /// </summary>
        public static PatientManagement.ContactAddress GetOrCreateAddress(this DtoPatientInformation dtoPatientInformation,
            PatientManagement.ContactRelationType contactRelationType, string address1 = null, string zip = null, string city = null)
        {
            if (dtoPatientInformation is null)
            {
                throw new ArgumentNullException();
            }

            PatientManagement.ContactAddress contactAddress;
            switch (contactRelationType)
            {
                case PatientManagement.ContactRelationType.Patient:
                    if (dtoPatientInformation.PatientContactAddress is null)
                    {
                        dtoPatientInformation.PatientContactAddress = contactAddress = new PatientManagement.ContactAddress();
                    }
                    else
                    {
                        contactAddress = dtoPatientInformation.PatientContactAddress;
                    }

                    break;

                case PatientManagement.ContactRelationType.BirthMother:
                    if (dtoPatientInformation.MotherContactAddress is null)
                    {
                        dtoPatientInformation.MotherContactAddress = contactAddress = new PatientManagement.ContactAddress();
                    }
                    else
                    {
                        contactAddress = dtoPatientInformation.MotherContactAddress;
                    }

                    break;

                case PatientManagement.ContactRelationType.PreferredContact:
                    if (dtoPatientInformation.CaregiverContactAddress is null)
                    {
                        dtoPatientInformation.CaregiverContactAddress = contactAddress = new PatientManagement.ContactAddress();
                    }
                    else
                    {
                        contactAddress = dtoPatientInformation.CaregiverContactAddress;
                    }

                    break;

                // Unlisted relation types get a new address that is not stored on the DTO.
                default:
                    contactAddress = new PatientManagement.ContactAddress();
                    break;
            }

            contactAddress.Address1 = address1 ?? contactAddress.Address1;
            contactAddress.Zip = zip ?? contactAddress.Zip;
            contactAddress.City = city ?? contactAddress.City;

            return contactAddress;
        }
        #endregion
    }
}
