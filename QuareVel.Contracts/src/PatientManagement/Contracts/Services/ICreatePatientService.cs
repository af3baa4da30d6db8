/*
 * Declares building patients, their contacts and addresses, and the association objects linking
 * them. It also declares get-or-create helpers for a patient's contact and a contact's address.
 */
using System;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface ICreatePatientService
{
    Patient CreatePatient(Guid id, string forename, string surname);

    Contact CreatePatientContact(Patient patient, ContactRelationType relation);
    PatientContactAssociation Create(Patient patient, Contact contact, ContactRelationType relation);

    ContactToContactAddressAssociation Create(Contact contact, ContactAddress contactAddress, AddressType addressType);

    /// <summary>
    /// The optional createMissingAddress argument is true when omitted.
    /// </summary>
    Contact GetOrCreateContact(Patient patient, ContactRelationType relation, bool createMissingAddress = true);
    ContactAddress GetOrCreateAddress(Contact contact);

    /// <summary>
    /// Hands both the contact and the address back through out parameters.
    /// </summary>
    void GetOrCreateContactWithAddress(Patient patient, ContactRelationType relation, out Contact contact, out ContactAddress address);
}
