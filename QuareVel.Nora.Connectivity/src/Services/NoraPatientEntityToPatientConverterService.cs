/*
 * Builds a Patient from a NoraPatientEntity through an injected patient creation service. The
 * creation call receives the Guid and the first and last names. Birth date, gender and social
 * security number are then written onto the contact related as Patient, if the created patient has
 * one.
 */
using System;
using System.Linq;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Contracts.Services;
using QuareVel.Nora.Connectivity.Model;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;

namespace QuareVel.Nora.Connectivity.Services
{
    public class NoraPatientEntityToPatientConverterService : IConvertNoraPatientEntityToPatientService
    {
        private readonly ICreatePatientService _patientCreationService;

        /// <summary>
        /// Rejects a null creation service at construction, so Convert never calls through a null
        /// field.
        /// </summary>
        public NoraPatientEntityToPatientConverterService([NotNull] ICreatePatientService patientCreationService)
        {
            if (patientCreationService == null)
            {
                throw new System.ArgumentNullException(nameof(patientCreationService));
            }

            _patientCreationService = patientCreationService;
        }

        /// <summary>
        /// Throws ArgumentNullException on null input. If CreatePatient returns null, the
        /// null-conditional chain finds no contact and null is returned.
        /// </summary>
        public Patient Convert([NotNull] NoraPatientEntity noraPatientEntity)
        {
            if (noraPatientEntity == null)
            {
                throw new System.ArgumentNullException(nameof(noraPatientEntity));
            }

            var convertedPatient = _patientCreationService.CreatePatient(noraPatientEntity.PatientId,
                noraPatientEntity.PatientFirstName, noraPatientEntity.PatientLastName);

            // Only the contact whose relation is Patient gets the birth date, gender and social
            // security number; with no such contact those fields are left unset and the patient is
            // still returned.
            var patientContact = convertedPatient?.PatientContactAssociations
                ?.FirstOrDefault(pca => pca.RelationToPatient == ContactRelationType.Patient)?.Contact;

            if (patientContact != null)
            {
                patientContact.DateOfBirth = noraPatientEntity.PatientDoB;
                patientContact.Gender = noraPatientEntity.Gender;
                patientContact.SocialSecurityNumber = noraPatientEntity.SocialSecurityNumber;
            }

            return convertedPatient;
        }
    }
}
