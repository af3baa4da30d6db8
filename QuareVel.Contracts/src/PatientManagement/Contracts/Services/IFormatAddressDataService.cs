/*
 * Declares turning a Contact or ContactAddress into strings, with addressLineNo choosing which
 * address line to render.
 */
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Contracts.Services;

public interface IFormatAddressDataService
{
    string GetFullName(Contact contact);
    string GetFullNameWithDoB(Contact contact);
    string GetAddressLine(ContactAddress contactAddress, int addressLineNo);

    string GetFullNameWithOrganization(Contact contact);
}
