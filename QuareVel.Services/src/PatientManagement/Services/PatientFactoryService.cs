using System;
using System.Collections.ObjectModel;
using System.Linq;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services;

internal class PatientFactoryService : ICreatePatientService
{
    /// <summary>
    /// Always builds exactly three contacts, Patient, Caregiver and Other, each with one private
    /// address; only the patient gets the given names.
    /// </summary>
    public Patient CreatePatient(Guid id, string forename, string surname)
    {
        // Create patient and "patient" association
        Patient result = new()
        {
            Id                         = id,
            PatientContactAssociations = new()
        };

        // Create contact and address for patient relation, contact in scope
        var contact = CreatePatientContact(result, ContactRelationType.Patient);

        // Set contact properties from function parameters, remaining properties after creation are default values such as DateTimeOffsets, string.Empty etc
        contact.Forename1 = forename;
        contact.Surname   = surname;

        // Create contact and address for caregiver relation, contact NOT in scope
        CreatePatientContact(result, ContactRelationType.PreferredContact);

        // Create contact and address for other relation, contact NOT in scope
        CreatePatientContact(result, ContactRelationType.Other);

        // Done, return result
        return result;
    }

    public Contact CreatePatientContact(Patient patient, ContactRelationType relation)
    {
        // Create contact and link patient <-> contact association as new acquaintance
        Contact contact = AddNewContact(patient, relation);

        // Create contact to contact address association as new address relation
        AddNewAddress(contact);

        return contact;
    }

    /// <summary>
    /// Both the ids and the object references are set, so the graph can be saved in a single
    /// operation without looking up keys.
    /// </summary>
    public PatientContactAssociation Create(Patient patient, Contact contact, ContactRelationType relation)
    {
        // Create new acquaintance, set references because we want to do a single save operation
        return new()
        {
            PatientId         = patient.Id,
            Patient           = patient,
            ContactId         = contact.Id,
            Contact           = contact,
            RelationToPatient = relation
        };
    }

    public ContactToContactAddressAssociation Create(Contact contact, ContactAddress contactAddress, AddressType addressType)
    {
        // Create new address relation, set references because we want to do a single save operation
        return new()
        {
            ContactId        = contact.Id,
            Contact          = contact,
            ContactAddressId = contactAddress.Id,
            ContactAddress   = contactAddress,
            AddressType      = addressType
        };
    }

    public Contact GetOrCreateContact(Patient patient, ContactRelationType relation, bool createMissingAddress = true)
    {
        // Try to get a "patient <-> contact" association by relation, if present, we have the association and CAN'T set it, only get its contact
        var patientContactAssociations  = GetOrCreatePatientContactAssociations(patient);
        // The first association with a matching relation wins; null entries in the collection are
        // passed over through the null-conditional check.
        var patientContactAssociation   = patientContactAssociations.FirstOrDefault(pca => pca?.RelationToPatient == relation);
        // An association with a null Contact is treated like a missing one: a new association is
        // added, so the stale entry stays in the collection beside the new one.
        Contact result = patientContactAssociation?.Contact == null? // Check if contact could be loaded
          AddNewContact(patient, relation) // No acquaintance found or contact not set, create a new association and contact
          : patientContactAssociation.Contact; // Acquaintance present, return contact referenced

        // If requested, also check if there is an address, otherwise create one
        if (result != null && createMissingAddress)
        {
            GetOrCreateAddress(result);
        }
        
        // Done, return result
        return result;
    }

    /// <summary>
    /// Only Private addresses are looked up; a contact that has just other address types gets a new
    /// private address added.
    /// </summary>
    public ContactAddress GetOrCreateAddress(Contact contact)
    {
        // Try to get a ContactToContactAddressAssociation by AddressType, if present, address is present and CAN'T set it, only get its address
        var contactToContactAddressAssociations = GetOrCreateContactToContactAddressAssociations(contact);
        var contactToContactAddressAssociation  = contactToContactAddressAssociations.FirstOrDefault(cca => cca?.AddressType == AddressType.Primary);
        ContactAddress result = contactToContactAddressAssociation?.ContactAddress == null? // Check if address could be loaded
         AddNewAddress(contact) // No address association found or address not set, create a new association and address
         : contactToContactAddressAssociation.ContactAddress; // Address association present, return address reference

        // Done, return result
        return result;
    }

    /// <summary>
    /// The address is skipped inside GetOrCreateContact and fetched here instead, so it is created
    /// once and returned through the out parameter.
    /// </summary>
    public void GetOrCreateContactWithAddress(Patient patient, ContactRelationType relation, out Contact contact, out ContactAddress address)
    {
        // Get or create contact
        contact = GetOrCreateContact(patient, relation, false);

        // Based on the retrieved contact, get or create the address
        address = GetOrCreateAddress(contact);
    }

    #region private methods

    private Contact AddNewContact(Patient patient, ContactRelationType relation)
    {
        // Create a new contact
        Contact newContact = new() { Id = Guid.NewGuid() };

        // Create a new "patient <-> contact" association with the above created contact
        var newAssociation = Create(patient, newContact, relation);

        // Add the new association to the patient
        GetOrCreatePatientContactAssociations(patient).Add(newAssociation);

        return newContact;
    }

    private ContactAddress AddNewAddress(Contact contact)
    {
        // Create a new contact address
        ContactAddress newContactAddress = new() { Id = Guid.NewGuid() };

        // Create a new "contact <-> address" association with the above created address
        var newAssociation = Create(contact, newContactAddress, AddressType.Primary);

        // Add the new association to the contact
        GetOrCreateContactToContactAddressAssociations(contact).Add(newAssociation);

        return newContactAddress;
    }

    /// <summary>
    /// Patient associations use an ObservableCollection, while contact addresses fall back to a
    /// plain List when missing.
    /// </summary>
    private static ObservableCollection<PatientContactAssociation> GetOrCreatePatientContactAssociations(Patient patient)
    {
        // If patient contact associations are missing, create empty collection for it
        return patient.PatientContactAssociations ??= new();
    }

    private System.Collections.Generic.ICollection<ContactToContactAddressAssociation> GetOrCreateContactToContactAddressAssociations(Contact contact)
    {
        // If contact to contact address associations are missing, create empty collection for it
        return contact.ContactToContactAddressAssociations ??= new System.Collections.Generic.List<ContactToContactAddressAssociation>();
    }

    #endregion // private methods
}
