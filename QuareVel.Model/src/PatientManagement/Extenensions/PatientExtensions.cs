using System.Linq;

using JetBrains.Annotations;

using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Extenensions
{
    /// <summary>Extension methods for patient.</summary>
    [PublicAPI]
    public static class PatientExtensions
    {
        /// <summary>Gets the contact of the patient.</summary>
        /// <param name="patient">The patient.</param>
        /// <returns>The contact.</returns>
        [CanBeNull]
        public static Contact GetContactOfPatient([NotNull] this Patient patient)
        {
            // Returns the first association with relation Self; null when the patient has none.
            return patient.GetContact(ContactRelationType.Patient);
        }

        /// <summary>Gets the contact of the mother.</summary>
        /// <param name="patient">The patient.</param>
        /// <returns>The contact.</returns>
        [CanBeNull]
        public static Contact GetContactOfMother([NotNull] this Patient patient)
        {
            // Returns the first association with relation Mother; null when the patient has none.
            return patient.GetContact(ContactRelationType.BirthMother);
        }

        /// <summary>Gets the contact of the caregiver.</summary>
        /// <param name="patient">The patient.</param>
        /// <returns>The contact.</returns>
        [CanBeNull]
        public static Contact GetContactOfCaregiver([NotNull] this Patient patient)
        {
            // Returns the first association with relation Caregiver; null when the patient has
            // none.
            return patient.GetContact(ContactRelationType.PreferredContact);
        }

        /// <summary>Gets the contact of the contactRelationType.</summary>
        /// <param name="patient">The patient.</param>
        /// <param name="contactRelationType">Type of the contact relation.</param>
        /// <returns>The contact.</returns>
        [CanBeNull]
        public static Contact GetContact([CanBeNull] this Patient patient, ContactRelationType contactRelationType)
        {
            // Unlike the other helpers, this one accepts a null patient and returns null instead
            // of throwing.
            if (patient == null)
            {
                return null;
            }
            // If several associations share the same relation type, the first one in list order
            // wins; null entries are skipped.
            return
                patient.PatientContactAssociations?.FirstOrDefault(assoc => (assoc != null) && assoc.RelationToPatient == contactRelationType)
               ?.Contact;
        }
    }
}
