/*
 * Loads a contact's addresses with an optional AddressType filter, or one address by id, each also
 * offered async with cancellation.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientContact.PatientContactAddress;

public interface ILoadPatientContactAddressService
{
    IEnumerable<PatientManagement.Model.ContactAddress> LoadByContact(Guid contactId, AddressType? addressType);

    Task<IEnumerable<PatientManagement.Model.ContactAddress>> LoadByContactAsync(
        Guid contactId,
        AddressType? addressType,
        CancellationToken cancellationToken);

    /// <summary>
    /// The single-id lookup returns one ContactAddress rather than a collection.
    /// </summary>
    PatientManagement.Model.ContactAddress Load(Guid contactAddressId);

    Task<PatientManagement.Model.ContactAddress> LoadAsync(
        Guid contactAddressId,
        CancellationToken cancellationToken);
}
