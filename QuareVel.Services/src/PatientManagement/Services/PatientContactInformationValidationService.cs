/*
 * Reports whether a mother or caregiver contact has a name on record. The patient must not be
 * null, but a null contact simply yields false.
 */
using System;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.PatientManagement.Services;

internal class PatientContactInformationValidationService : IValidateContactInformationService
{
    public bool IsMotherDataAvailable(Patient patient, Contact motherContact)
    {
        if (patient is null)
        {
            throw new ArgumentNullException(nameof(patient));
        }

        // The null-conditional reads turn a null contact into false instead of throwing. One
        // non-blank forename or surname is enough: a surname with a blank forename gives true.
        bool result = !string.IsNullOrWhiteSpace(motherContact?.Forename1) ||
                      !string.IsNullOrWhiteSpace(motherContact?.Surname);

        return result;
    }

    public bool IsCaregiverDataAvailable(Patient patient, Contact caregiverContact)
    {
        if (patient is null)
        {
            throw new ArgumentNullException(nameof(patient));
        }

        // The patient is only checked for null here; the result depends on the caregiver contact
        // alone.
        bool result = !string.IsNullOrWhiteSpace(caregiverContact?.Forename1) ||
                      !string.IsNullOrWhiteSpace(caregiverContact?.Surname);

        return result;
    }
}
