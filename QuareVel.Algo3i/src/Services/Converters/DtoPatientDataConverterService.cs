/*
 * Turns a downloaded patient record into a patient transfer object. A patient is created from the
 * record's id and names, and then the record number and the patient's own contact details are
 * copied onto it. The contact returned alongside the patient is the same object referenced by the
 * patient's association.
 */
using QuareVel.Algo3I.Contracts.Model;
using QuareVel.Algo3i.Contracts.Services;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using System;
using System.Linq;

namespace QuareVel.Algo3i.Services.Converters;

internal class DtoPatientDataConverterService(ICreatePatientService patientFactoryService) : IAlgo3IConvertDataService<DtoPatientInformation>
{
    private readonly ICreatePatientService _patientCreationService = patientFactoryService ?? throw new ArgumentNullException(nameof(patientFactoryService));

    public DtoPatientInformation Get(PatientStruct patientStruct)
    {
        var patient = _patientCreationService.CreatePatient(patientStruct.PatientId, patientStruct.FirstName, patientStruct.LastName);

        patient.PatientRecordNumber = patientStruct.MedRecNumber;
        // Only the association whose relation is Patient describes the patient's own person; other
        // contacts are left untouched.
        var pca = patient.PatientContactAssociations?.FirstOrDefault(pca => pca != null && pca.RelationToPatient == ContactRelationType.Patient);
        // With no associations, no Patient relation or a null contact, the details are skipped and
        // PatientContact ends up null.
        if (pca?.Contact != null)
        {
            pca.Contact.Surname = patientStruct.LastName;
            pca.Contact.Forename1 = patientStruct.FirstName;
            pca.Contact.DateOfBirth = patientStruct.DateOfBirth;
        }

        return new DtoPatientInformation
        {
            Patient = patient,
            PatientContact = pca?.Contact
        };
    }
}
