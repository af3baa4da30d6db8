using System.Linq;

using JetBrains.Annotations;

using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Extenensions
{
    /// <summary>Extension methods for contact.</summary>
    [PublicAPI]
    public static class ContactExtensions
    {
        /// <summary>Gets the primary contact address associated to the contact.</summary>
        /// <param name="contact">The contact.</param>
        /// <returns>The primary contact address of the contact.</returns>
        [CanBeNull]
        public static ContactAddress GetPrimaryContactAddress([NotNull] this Contact contact)
        {
            // Only an association whose ContactId matches this contact and whose type is Primary
            // counts; a null association list or a null entry yields null, not an exception.
            return contact.ContactToContactAddressAssociations?
                          .FirstOrDefault(assoc => (assoc != null) && assoc.ContactId == contact.Id && assoc.AddressType == AddressType.Primary)
             ?.ContactAddress;
        }
    }
}
