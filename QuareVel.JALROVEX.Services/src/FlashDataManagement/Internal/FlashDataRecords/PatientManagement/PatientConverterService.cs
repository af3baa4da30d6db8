/*
 * Maps patient records in both directions between the device flash format and the patient model.
 * The collection overloads are public and check for null. They convert each item eagerly through a
 * private overload, so one null element throws and no partial list is returned. Device-to-model
 * conversion builds a patient through the creation service, then fills the patient's own contact,
 * its primary address, and new birth-mother and preferred contacts. Numeric device codes become
 * enum values. Model-to-device conversion writes back only the identifiers, name, birth date and
 * time, gender, primary address and patient type. Birth date and birth time travel as separate
 * fields, with the fixed fallback date carrying the time.
 */
namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

using System;
using System.Collections.Generic;
using System.Linq;

using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;

using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;

/// <summary>
/// Represents the patient converter service.
/// </summary>
internal class PatientConverterService : IConvertPatientService
{
    private readonly ICreatePatientService _patientCreationService;
    private readonly IMedicalRecordNumberInformationService _medicalRecordNumberInformationService;
    /// <summary>
    /// Placeholder date used in both directions to carry a time of birth without a real date, so
    /// only its time-of-day part is meaningful when read from the device record.
    /// </summary>
    private readonly DateTime _fallBackDate = new(1900, 01, 01);

    /// <summary>
    /// Initializes a new instance of the PatientConverterService class.
    /// </summary>
    /// <param name="patientCreationService">The patient creation service.</param>
    /// <param name="medicalRecordNumberInformationService">The mrn formatting service.</param>
    public PatientConverterService(ICreatePatientService patientCreationService, IMedicalRecordNumberInformationService medicalRecordNumberInformationService)
    {
        _patientCreationService = patientCreationService ?? throw new ArgumentNullException(nameof(patientCreationService));
        _medicalRecordNumberInformationService = medicalRecordNumberInformationService ?? throw new ArgumentNullException(nameof(medicalRecordNumberInformationService));
    }

    /// <summary>
    /// Converts the device patient to PUMA model.
    /// </summary>
    /// <param name="devicePatients">The device patient collection.</param>
    /// <returns>The patient collection.</returns>
    public IEnumerable<Patient> Convert(IEnumerable<PatientFlashRecord> devicePatients)
    {
        if (devicePatients == null)
        {
            throw new ArgumentNullException(nameof(devicePatients));
        }

        // The list is filled eagerly, so the input sequence is enumerated exactly once and any
        // exception surfaces during this call rather than on later enumeration.
        List<Patient> patientList = [];
        foreach (PatientFlashRecord patientFlashRecord in devicePatients)
        {
            Patient patient = Convert(patientFlashRecord);
            patientList.Add(patient);
        }

        return patientList;
    }

    /// <summary>
    /// Converts the device patient to PUMA model.
    /// </summary>
    /// <param name="patientFlashRecord">The device patient.</param>
    /// <returns>The patient.</returns>
    private Patient Convert(PatientFlashRecord patientFlashRecord)
    {
        if (patientFlashRecord == null)
        {
            throw new ArgumentNullException(nameof(patientFlashRecord));
        }

        // A record without an id gets a fresh random Guid, so converting the same id-less record
        // twice yields two patients with different ids.
        Guid patientId = patientFlashRecord.PrimaryRecordId ?? Guid.NewGuid();
        Patient patient = _patientCreationService.CreatePatient(patientId, null, null);

        // The device MRN is passed through the formatter's Normalize before storing, so the stored
        // value may differ in form from the device value.
        string normalizedMrn = _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(patientFlashRecord.MedicalRecordNumber);
        patient.PatientRecordNumber = normalizedMrn;
        patient.HospitalId = patientFlashRecord.HospitalId;

        // NICU - Maternal = 19970, NICU - Paternal = 19969
        if (patientFlashRecord.NicuStatus == 19970)
        {
            patient.NicuStatus = NicuStatus.No;
        }
        else if (patientFlashRecord.NicuStatus == 19969)
        {
            patient.NicuStatus = NicuStatus.Yes;
        }

        // ConsentState is mapped first, but the ScreeningConsent checks below run afterwards and
        // overwrite it whenever ScreeningConsent is 1 or 2. Any other codes leave the value as the
        // creation service set it.
        if (patientFlashRecord.ConsentState == 17153)
        {
            patient.ScreeningConsent = ScreeningConsentType.Yes;
        }
        else if (patientFlashRecord.ConsentState == 17154)
        {
            patient.ScreeningConsent = ScreeningConsentType.Yes;
        }

        // STE Patient Screening Concent states
        // 1 - Full Screening - No Experiments
        // 2 - Pre-Test Consent
        if (patientFlashRecord.ScreeningConsent == 2)
        {
            patient.ScreeningConsent = ScreeningConsentType.No;
        }
        else if (patientFlashRecord.ScreeningConsent == 1)
        {
            patient.ScreeningConsent = ScreeningConsentType.Yes;
        }

        // STE Tracking Consent states
        // 21505 Full Tracking
        // 21506 Simple Tracking
        // 21507 No Tracking
        if (patientFlashRecord.TrackingConsent == 21505)
        {
            // Tracking consent codes outside 21505–21507 leave TrackingConsent unchanged.
            patient.TrackingConsent = TrackingConsentType.FullTracking;
        }
        else if (patientFlashRecord.TrackingConsent == 21506)
        {
            patient.TrackingConsent = TrackingConsentType.SimpleTracking;
        }
        else if (patientFlashRecord.TrackingConsent == 21507)
        {
            patient.TrackingConsent = TrackingConsentType.NoTracking;
        }

        // Only the exact value 1 marks a tracking-system patient; every other value, including 0
        // or unexpected codes, falls to ManagedLocally.
        if (patientFlashRecord.IsTrackingPatient == 1)
        {
            patient.PatientType = PatientType.ManagedByTrackingSystem;
        }
        else
        {
            patient.PatientType = PatientType.ManagedLocally;
        }

        // RaceTypeId is assigned only when the device supplies a value, so a missing race keeps
        // whatever the created patient already holds.
        if (patientFlashRecord.RaceType.HasValue)
        {
            patient.RaceTypeId = patientFlashRecord.RaceType;
        }

        // Picks the first association whose relation is Patient. The null-conditional chain
        // tolerates a missing collection, null entries or no match, and every contact and address
        // field below is then skipped.
        Contact datasetHolderContact = patient.PatientContactAssociations?.FirstOrDefault(pca => pca?.RelationToPatient == ContactRelationType.Patient)?.Contact;

        if (datasetHolderContact != null)
        {
            // Only the date part is kept here; the time of day is rebuilt from TimeOfBirth so the
            // two device fields combine into one DateTime.
            datasetHolderContact.DateOfBirth = patientFlashRecord.DateOfBirth?.Date;

            if (patientFlashRecord.TimeOfBirth != null)
            {
                if (datasetHolderContact.DateOfBirth == null)
                {
                    // Without a birth date but with a birth time, the fallback date anchors the
                    // time, e.g. TimeOfBirth 08:15:00 and no date give 1900-01-01 08:15:00.
                    datasetHolderContact.DateOfBirth = _fallBackDate;
                }

                // Adds hours, minutes and seconds only, so sub-second parts of the birth time are
                // dropped. For example, date 2023-05-04 plus time 14:30:15 gives 2023-05-04
                // 14:30:15.
                datasetHolderContact.DateOfBirth = ((DateTime)datasetHolderContact.DateOfBirth).Add(new TimeSpan(0, patientFlashRecord.TimeOfBirth.Value.Hour, patientFlashRecord.TimeOfBirth.Value.Minute,
                    patientFlashRecord.TimeOfBirth.Value.Second));
            }

            datasetHolderContact.Forename1 = patientFlashRecord.Forename;
            datasetHolderContact.Surname = patientFlashRecord.Surname;

            // Gender codes are mapped as shown; any other code leaves the contact's Gender as it
            // was.
            if (patientFlashRecord.Gender == 18177)
            {
                datasetHolderContact.Gender = Gender.Male;
            }
            else if (patientFlashRecord.Gender == 18178)
            {
                datasetHolderContact.Gender = Gender.Female;
            }
            else if (patientFlashRecord.Gender == 18179)
            {
                datasetHolderContact.Gender = Gender.Indeterminate;
            }

            datasetHolderContact.Height = patientFlashRecord.Height;
            datasetHolderContact.Weight = patientFlashRecord.Weight;
            datasetHolderContact.BirthLocation = patientFlashRecord.BirthLocation;
            datasetHolderContact.Title = patientFlashRecord.Title;
            datasetHolderContact.Initial = patientFlashRecord.Initial;
            datasetHolderContact.AlsoKnownAs = patientFlashRecord.AlsoKnownAs;
        }

        if (datasetHolderContact != null)
        {
            // Address fields are written only if the patient contact already has a primary address
            // association; none is created here.
            ContactAddress contactAddress = datasetHolderContact.ContactToContactAddressAssociations?.FirstOrDefault(ca => ca?.AddressType == AddressType.Primary)?.ContactAddress;

            if (contactAddress != null)
            {
                contactAddress.Address1 = patientFlashRecord.Address1;
                contactAddress.Zip = patientFlashRecord.ZipCode;
                contactAddress.City = patientFlashRecord.City;
                contactAddress.State = patientFlashRecord.State;
                contactAddress.Phone = patientFlashRecord.Phone;
                contactAddress.CellPhone = patientFlashRecord.Cellphone;
            }
        }

        // The mother contact is obtained from the creation service with the BirthMother relation.
        // The record's Email is stored as the mother's e-mail, not the patient's.
        Contact mother = _patientCreationService.CreatePatientContact(patient, ContactRelationType.BirthMother);
        mother.Forename1 = patientFlashRecord.MotherForename;
        mother.Surname = patientFlashRecord.MotherSurname;
        mother.DateOfBirth = patientFlashRecord.MotherDoB?.Date;
        mother.EMail1 = patientFlashRecord.Email;

        // As with the patient, the mother's address is filled only when the returned contact
        // already has a primary address. Mother state and cell phone are not mapped.
        ContactAddress motherAddress = mother.ContactToContactAddressAssociations?.FirstOrDefault(ca => ca?.AddressType == AddressType.Primary)?.ContactAddress;

        if (motherAddress != null)
        {
            motherAddress.Address1 = patientFlashRecord.MotherStreet;
            motherAddress.Zip = patientFlashRecord.MotherZip;
            motherAddress.City = patientFlashRecord.MotherCity;
            motherAddress.Phone = patientFlashRecord.MotherPhone;
        }

        // Only the carer's names are copied; the preferred-contact entry is obtained even when
        // both names are empty.
        Contact carerContact = _patientCreationService.CreatePatientContact(patient, ContactRelationType.PreferredContact);
        carerContact.Forename1 = patientFlashRecord.CarerForename;
        carerContact.Surname = patientFlashRecord.CarerSurname;

        return patient;
    }

    /// <summary>
    /// Converts the PUMA patient to device model.
    /// </summary>
    /// <param name="patients">The patient collection.</param>
    /// <returns>The device patient collection.</returns>
    public IEnumerable<PatientFlashRecord> Convert(IEnumerable<Patient> patients)
    {
        if (patients == null)
        {
            throw new ArgumentNullException(nameof(patients));
        }

        List<PatientFlashRecord> devicePatientList = [];
        foreach (Patient patient in patients)
        {
            PatientFlashRecord patientFlashRecord = Convert(patient);
            devicePatientList.Add(patientFlashRecord);
        }

        return devicePatientList;
    }

    /// <summary>
    /// Converts the PUMA patient to device model.
    /// </summary>
    /// <param name="patient">The patient.</param>
    /// <returns>The device patient.</returns>
    private PatientFlashRecord Convert(Patient patient)
    {
        if (patient == null)
        {
            throw new ArgumentNullException(nameof(patient));
        }

        // Id and MRN are copied as stored, with no reformatting, unlike the device-to-model path
        // which normalizes the MRN.
        PatientFlashRecord patientFlashRecord = new()
        {
                PrimaryRecordId = patient.Id,
                MedicalRecordNumber = patient.PatientRecordNumber
        };

        Contact datasetHolderContact = patient.PatientContactAssociations?.FirstOrDefault(pca => pca?.RelationToPatient == ContactRelationType.Patient)?.Contact;

        if (datasetHolderContact != null)
        {
            patientFlashRecord.Forename = datasetHolderContact.Forename1;
            patientFlashRecord.Surname = datasetHolderContact.Surname;
            // Splits the combined DateTime back into device fields: for 2023-05-04 14:30:15 this
            // gives DateOfBirth 2023-05-04 and TimeOfBirth 1900-01-01 14:30:15.
            patientFlashRecord.DateOfBirth = datasetHolderContact.DateOfBirth?.Date;

            if (datasetHolderContact.DateOfBirth != null)
            {
                // Runs for any non-null birth date, so a date stored at midnight still produces a
                // TimeOfBirth of 1900-01-01 00:00:00 rather than leaving it null.
                patientFlashRecord.TimeOfBirth = _fallBackDate.Add(new TimeSpan(0, datasetHolderContact.DateOfBirth.Value.Hour, datasetHolderContact.DateOfBirth.Value.Minute,
                    datasetHolderContact.DateOfBirth.Value.Second));
            }

            // Genders other than the three listed leave the record's Gender at its default.
            switch (datasetHolderContact.Gender)
            {
                case Gender.Male:
                    patientFlashRecord.Gender = 18177;
                    break;

                case Gender.Female:
                    patientFlashRecord.Gender = 18178;
                    break;

                case Gender.Indeterminate:
                    patientFlashRecord.Gender = 18179;
                    break;
            }

            ContactAddress contactAddress = datasetHolderContact.ContactToContactAddressAssociations?.FirstOrDefault(ca => ca?.AddressType == AddressType.Primary)?.ContactAddress;

            if (contactAddress != null)
            {
                // Only street, city and zip go back to the device; phone, cell phone and state are
                // not written in this direction.
                patientFlashRecord.Address1 = contactAddress.Address1;
                patientFlashRecord.City = contactAddress.City;
                patientFlashRecord.ZipCode = contactAddress.Zip;
            }
        }

        // Patient types other than these two leave IsTrackingPatient at its default value.
        switch (patient.PatientType)
        {
            case PatientType.ManagedLocally:
                patientFlashRecord.IsTrackingPatient = 0;
                break;

            case PatientType.ManagedByTrackingSystem:
                patientFlashRecord.IsTrackingPatient = 1;
                break;
        }

        return patientFlashRecord;
    }
}
