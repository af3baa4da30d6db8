#region Using Directives

using QuareVel.PatientManagement.Model;

#endregion

namespace QuareVel.DataExchange.HiTrack.Csv.Model;

/// <summary>
/// An audiologist or pediatrician as the pick-list import handles it: the contact type that holds
/// the tracking system's code, the contact it points to and, for pediatricians, the primary
/// address, each with the state that tells the save what to write.
/// </summary>
internal class ContactStuff
{
    public ContactStuff(ContactType contactType, Contact contact, ContactAddress? address = null)
    {
        ContactType = contactType;
        Contact = contact;
        Address = address;
    }

    public ContactType ContactType { get; }

    public Contact Contact { get; }

    public ContactAddress? Address { get; set; }

    public ModificationState ContactTypeState { get; set; }

    public ModificationState ContactState { get; set; }

    public ModificationState AddressState { get; set; }
}
