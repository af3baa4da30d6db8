/*
 * Mirrors contact deletion one level down: removes a contact address by its own id, or by contact
 * id plus AddressType, sync or async.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services.PatientContact.PatientContactAddress;

public interface IDeletePatientContactAddressService
{
    (bool, Guid?) DeletePatientContactAddress(Guid contactAddressId);

    Task<(bool, Guid?)> DeletePatientContactAddressAsync(
        Guid contactAddressId,
        CancellationToken cancellationToken);

    (bool, Guid?) DeletePatientContactAddress(Guid contactId, AddressType addressType);

    Task<(bool, Guid?)> DeletePatientContactAddressAsync(
        Guid contactId,
        AddressType addressType,
        CancellationToken cancellationToken);
}
