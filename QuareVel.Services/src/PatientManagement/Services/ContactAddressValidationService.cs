/*
 * Checks whether a contact address holds any address data. A null address throws, and a non-blank
 * first address line, city or zip is enough on its own.
 */
using System;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services;

internal class ContactAddressValidationService : IValidateContactAddress
{
    public bool HasAnyAddressInformation(ContactAddress contactAddress)
    {
        if (contactAddress is null)
        {
            throw new ArgumentNullException(nameof(contactAddress));
        }

        // Any of address, city or zip is enough to count as address information
        if (!string.IsNullOrWhiteSpace(contactAddress.Address1) ||
            !string.IsNullOrWhiteSpace(contactAddress.City)     ||
            !string.IsNullOrWhiteSpace(contactAddress.Zip))
        {
            return true;
        }

        // Reached only when all three fields are null, empty or whitespace, for example when City
        // is "  " and Address1 and Zip are null.
        return false;
    }

    public bool IsValid(ContactAddress contactAddress)
    {
        return true;
    }
}
