/*
 * Declares two boolean checks on a ContactAddress: whether it has any address information and
 * whether it is valid.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IValidateContactAddress
{
    bool HasAnyAddressInformation(ContactAddress contactAddress);
    bool IsValid(ContactAddress contactAddress);
}
