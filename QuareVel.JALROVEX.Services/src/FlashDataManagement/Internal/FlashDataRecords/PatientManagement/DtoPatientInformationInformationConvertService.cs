/*
 * Converts patient data in both directions between flat device flash records and DTOs that split a
 * patient into a core Patient plus optional patient, mother and caregiver contacts and addresses.
 * Each public Convert rejects a null sequence, then eagerly builds a List by calling the matching
 * private per-record overload, so the output has the same count and order as the input. Reading
 * turns numeric device codes into enums, merges birth date and time, and creates most contact
 * objects only when their source fields carry data. Writing reverses those steps and splits the
 * birth date and time again. The only shared state is the injected record-number service, used
 * only when reading, and the fixed fallback date, which both directions use.
 */
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.Dto.PatientManagement;
using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;
using QuareVel.PatientManagement.Model;
using DefaultDataValues = QuareVel.InstrumentManagement.Model.DefaultDataValues;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;

/// <summary>
/// Maps patient records between the device flash format and the application DTOs; device-side enums
/// are stored as fixed numeric codes that both directions must keep in step.
/// </summary>
internal class
    DtoPatientInformationInformationConvertService : IConvertDtoPatientInformationService
{
    /// <summary>
    /// The service is needed only by the reading direction, where its formatter normalizes record
    /// numbers; a null argument fails here rather than on the first conversion.
    /// </summary>
    public DtoPatientInformationInformationConvertService(
        IMedicalRecordNumberInformationService medicalRecordNumberInformationService)
    {
        _medicalRecordNumberInformationService = medicalRecordNumberInformationService
                                                 ?? throw new ArgumentNullException(
                                                     nameof(medicalRecordNumberInformationService));
    }

    /// <summary>
    /// Returns one DTO per device record, in input order; a null element throws rather than being
    /// skipped.
    /// </summary>
    public IEnumerable<DtoPatientInformation> Convert(IEnumerable<PatientFlashRecord> devicePatients)
    {
        if (devicePatients is null)
        {
            throw new ArgumentNullException(nameof(devicePatients));
        }

        // The input is copied into a List before returning, so a lazy source is enumerated exactly
        // once and any per-record exception surfaces during this call, not later during iteration.
        // An empty input gives an empty list.
        var patientDtos = new List<DtoPatientInformation>();

        foreach (var devicePatient in devicePatients)
        {
            // Overload resolution picks the private PatientFlashRecord overload from the element
            // type, which does the actual mapping.
            var patient = Convert(devicePatient);
            patientDtos.Add(patient);
        }

        return patientDtos;
    }

    /// <summary>
    /// Returns one flash record per DTO, in input order; a null element or a DTO without a Patient
    /// throws.
    /// </summary>
    public IEnumerable<PatientFlashRecord> Convert(IEnumerable<DtoPatientInformation> dtoPatientInformationList)
    {
        if (dtoPatientInformationList is null)
        {
            throw new ArgumentNullException(nameof(dtoPatientInformationList));
        }

        // As with the reading direction, the result is built eagerly; one bad element aborts the
        // whole call and no partial list is returned.
        var patientFlashRecords = new List<PatientFlashRecord>();

        foreach (var patientInformation in dtoPatientInformationList)
        {
            var devicePatient = Convert(patientInformation);
            patientFlashRecords.Add(devicePatient);
        }

        return patientFlashRecords;
    }

    /// <summary>
    /// Builds the Patient first and attaches it to the DTO, then fills its fields and adds the
    /// contact and address objects. Each step reads only from the flash record, so the order
    /// between blocks does not matter except within the birth date and time merge.
    /// </summary>
    private DtoPatientInformation Convert(PatientFlashRecord patientFlashRecord)
    {
        if (patientFlashRecord is null)
        {
            throw new ArgumentNullException(nameof(patientFlashRecord));
        }

        var dtoPatientInformation = new DtoPatientInformation();

        // A record without an id gets a fresh Guid, so reading the same record twice yields two
        // different patient ids.
        var primaryRecordId = patientFlashRecord.PrimaryRecordId ?? Guid.NewGuid();
        // Missing creation dates fall back to the first of January 1900, and Modified is set equal
        // to Created.
        var createdDate = patientFlashRecord.CreationDate ?? _fallBackDate;

        // The Patient is attached to the DTO before its remaining fields are set; later
        // assignments fill in this same object.
        var patient = new Patient
        {
            Id = primaryRecordId,
            Created = createdDate,
            Modified = createdDate
        };

        dtoPatientInformation.Patient = patient;

        // The device value is passed through the formatter's Normalize; the reverse direction
        // writes PatientRecordNumber back unchanged.
        var normalizedMedicalRecordNumber =
            _medicalRecordNumberInformationService.MedicalRecordNumberFormatterService.Normalize(patientFlashRecord
                .MedicalRecordNumber);

        patient.PatientRecordNumber = normalizedMedicalRecordNumber;
        patient.HospitalId = patientFlashRecord.HospitalId;

        // Codes not listed here leave NicuStatus at its default; these codes must match the
        // values written back in the reverse conversion.
        if (patientFlashRecord.NicuStatus == (int)DefaultDataValues.NicuStatusNo)
        {
            patient.NicuStatus = NicuStatus.No;
        }
        else if (patientFlashRecord.NicuStatus == (int)DefaultDataValues.NicuStatusYes)
        {
            patient.NicuStatus = NicuStatus.Yes;
        }

        // As with NicuStatus, any consent code other than the two listed leaves ConsentState at
        // its default.
        if (patientFlashRecord.ConsentState == (int)DefaultDataValues.ConsentStateFull)
        {
            patient.ConsentState = ConsentStatus.Full;
        }
        else if (patientFlashRecord.ConsentState == (int)DefaultDataValues.ConsentStateScreening)
        {
            patient.ConsentState = ConsentStatus.Screening;
        }

        // Screening consent is stored as the enum's own integer value, unlike the other fields,
        // which use fixed device codes.
        if (patientFlashRecord.ScreeningConsent == (int)ScreeningConsentType.Yes)
        {
            patient.ScreeningConsent = ScreeningConsentType.Yes;
        }
        else if (patientFlashRecord.ScreeningConsent == (int)ScreeningConsentType.No)
        {
            patient.ScreeningConsent = ScreeningConsentType.No;
        }

        // Only the two protocol codes are recognized; any other stored value leaves Protocol
        // unset.
        if (patientFlashRecord.PatientProtocol == (int)DefaultDataValues.PatientProtocolNicuBaby)
        {
            patient.Protocol = PatientProtocol.NicuBaby;
        }
        else if (patientFlashRecord.PatientProtocol == (int)DefaultDataValues.PatientProtocolWellBaby)
        {
            patient.Protocol = PatientProtocol.WellBaby;
        }

        // Three tracking codes are recognized; any other value, including one the writer never
        // produces, leaves TrackingConsent at its default.
        if (patientFlashRecord.TrackingConsent == (int)DefaultDataValues.TrackingConsentFullTracking)
        {
            patient.TrackingConsent = TrackingConsentType.FullTracking;
        }
        else if (patientFlashRecord.TrackingConsent == (int)DefaultDataValues.TrackingConsentSimpleTracking)
        {
            patient.TrackingConsent = TrackingConsentType.SimpleTracking;
        }
        else if (patientFlashRecord.TrackingConsent == (int)DefaultDataValues.TrackingConsentNoTracking)
        {
            patient.TrackingConsent = TrackingConsentType.NoTracking;
        }

        // A stored value of 1 means MiddleEar and any other present value means Default; a null
        // leaves PatientType untouched.
        if (patientFlashRecord.IsTrackingPatient.HasValue)
        {
            if (patientFlashRecord.IsTrackingPatient == 1)
            {
                patient.PatientType = PatientType.ManagedByTrackingSystem;
            }
            else
            {
                patient.PatientType = PatientType.ManagedLocally;
            }
        }

        // Copied only when present, so a missing age keeps the Patient's own default rather than
        // overwriting it with null.
        if (patientFlashRecord.GestationalAge.HasValue)
        {
            patient.GestationalAge = patientFlashRecord.GestationalAge;
        }

        // An empty Guid is treated as "no race type" and is not copied.
        if (patientFlashRecord.RaceType.HasValue && patientFlashRecord.RaceType.Value != Guid.Empty)
        {
            patient.RaceTypeId = patientFlashRecord.RaceType;
        }

        // Exactly 1 maps to true and any other present value, such as 0 or 2, maps to false;
        // writing stores true as 1 and false as 0, so both written values read back to the
        // original flag.
        if (patientFlashRecord.IsAudiologyReferral.HasValue)
        {
            if (patientFlashRecord.IsAudiologyReferral.Value == 1)
            {
                patient.AudiologyReferral = true;
            }
            else
            {
                patient.AudiologyReferral = false;
            }
        }

        // Referral fields are written back unchanged in the reverse conversion.
        patient.ReferralFrom = patientFlashRecord.ReferralFrom;

        patient.ReferralTo = patientFlashRecord.ReferralTo;

        patient.ReferralTimeStamp = patientFlashRecord.ReferralDate;

        patient.ReferralPhone = patientFlashRecord.ReferralPhone;

        // A patient contact is created only when at least one birth, gender or name field carries
        // data, so PatientContact stays null for blank records.
        if (patientFlashRecord.DateOfBirth is not null || patientFlashRecord.TimeOfBirth is not null ||
            patientFlashRecord.Gender == (int)DefaultDataValues.GenderMale || patientFlashRecord.Gender == (int)DefaultDataValues.GenderFemale ||
            patientFlashRecord.Gender == (int)DefaultDataValues.GenderIndeterminate ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.Forename) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.Surname) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.Height) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.Weight) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.BirthLocation) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.Title) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.Initial) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.AlsoKnownAs))
        {
            // The device birth date is cut to its date part here, so any time it carries is
            // dropped and the time of day can come only from TimeOfBirth.
            var patientContact = new Contact
            {
                DateOfBirth = patientFlashRecord.DateOfBirth?.Date
            };

            dtoPatientInformation.PatientContact = patientContact;

            // Time of birth is merged into DateOfBirth; with no birth date the 1900 fallback is
            // used, e.g. time 14:30:05 gives 1900-01-01 14:30:05.
            if (patientFlashRecord.TimeOfBirth is not null)
            {
                patientContact.DateOfBirth ??= _fallBackDate;
                // Only hour, minute and second of TimeOfBirth are used; its own date part and any
                // fractional seconds are ignored. For example, a birth date of 2020-05-03 with
                // time 1900-01-01 14:30:05.250 gives 2020-05-03 14:30:05.
                patientContact.DateOfBirth = patientContact.DateOfBirth.Value.Date.Add(new TimeSpan(0,
                    patientFlashRecord.TimeOfBirth.Value.Hour,
                    patientFlashRecord.TimeOfBirth.Value.Minute,
                    patientFlashRecord.TimeOfBirth.Value.Second));
            }

            // Contact fields are copied as they are, so blank or whitespace strings reach the
            // contact once any other field has triggered its creation.
            patientContact.Forename1 = patientFlashRecord.Forename;

            patientContact.Surname = patientFlashRecord.Surname;

            // A Gender code outside the three listed leaves Gender at its default and, on its own,
            // does not cause the contact to be created.
            if (patientFlashRecord.Gender == (int)DefaultDataValues.GenderMale)
            {
                patientContact.Gender = Gender.Male;
            }
            else if (patientFlashRecord.Gender == (int)DefaultDataValues.GenderFemale)
            {
                patientContact.Gender = Gender.Female;
            }
            else if (patientFlashRecord.Gender == (int)DefaultDataValues.GenderIndeterminate)
            {
                patientContact.Gender = Gender.Indeterminate;
            }

            patientContact.Height = patientFlashRecord.Height;

            patientContact.Weight = patientFlashRecord.Weight;

            patientContact.BirthLocation = patientFlashRecord.BirthLocation;

            patientContact.Title = patientFlashRecord.Title;

            patientContact.Initial = patientFlashRecord.Initial;

            patientContact.AlsoKnownAs = patientFlashRecord.AlsoKnownAs;
        }

        // The patient address object is always created, even when every address field is empty.
        var patientContactAddress = new ContactAddress();
        // Because this address is always attached, the writing direction's null check on
        // PatientContactAddress always passes for DTOs produced here.
        dtoPatientInformation.PatientContactAddress = patientContactAddress;

        patientContactAddress.Address1 = patientFlashRecord.Address1;


        patientContactAddress.Zip = patientFlashRecord.ZipCode;

        patientContactAddress.City = patientFlashRecord.City;

        patientContactAddress.State = patientFlashRecord.State;

        patientContactAddress.Phone = patientFlashRecord.Phone;

        patientContactAddress.CellPhone = patientFlashRecord.Cellphone;

        // The mother contact is created only if a date of birth or any non-blank identifying field
        // is present.
        if (patientFlashRecord.MotherDoB is not null ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.MotherForename) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.MotherSurname) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.MotherId) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.MotherSocialSecurityNumber) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.Email))
        {
            // The mother's birth date also loses its time part, and Email is stored on the mother
            // contact rather than on the patient's address.
            var motherContact = new Contact
            {
                Forename1 = patientFlashRecord.MotherForename,
                Surname = patientFlashRecord.MotherSurname,
                DateOfBirth = patientFlashRecord.MotherDoB?.Date,
                ExternalIdentifier = patientFlashRecord.MotherId,
                SocialSecurityNumber = patientFlashRecord.MotherSocialSecurityNumber,
                EMail1 = patientFlashRecord.Email
            };

            dtoPatientInformation.MotherContact = motherContact;
        }

        // The mother address is built only from street, zip, city and phone; the flash record
        // supplies no state or cell phone for it.
        if (!string.IsNullOrWhiteSpace(patientFlashRecord.MotherStreet) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.MotherZip) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.MotherCity) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.MotherPhone))
        {
            var motherContactAddress = new ContactAddress
            {
                Address1 = patientFlashRecord.MotherStreet,
                Zip = patientFlashRecord.MotherZip,
                City = patientFlashRecord.MotherCity,
                Phone = patientFlashRecord.MotherPhone
            };

            dtoPatientInformation.MotherContactAddress = motherContactAddress;
        }

        // Only the two name fields decide whether a caregiver contact exists, and they are the
        // only caregiver data carried over.
        if (!string.IsNullOrWhiteSpace(patientFlashRecord.CarerForename) ||
            !string.IsNullOrWhiteSpace(patientFlashRecord.CarerSurname))
        {
            var caregiverContact = new Contact
            {
                Forename1 = patientFlashRecord.CarerForename,
                Surname = patientFlashRecord.CarerSurname
            };

            dtoPatientInformation.CaregiverContact = caregiverContact;
        }

        return dtoPatientInformation;
    }

    /// <summary>
    /// Fields without a matching enum value keep the flash record's defaults.
    /// </summary>
    private PatientFlashRecord Convert(DtoPatientInformation dtoPatientInformation)
    {
        if (dtoPatientInformation is null)
        {
            throw new ArgumentNullException(nameof(dtoPatientInformation));
        }

        if (dtoPatientInformation.Patient is null)
        {
            // Patient is required because id, record number and enum codes come from it.
            throw new InvalidOperationException($"\"{nameof(dtoPatientInformation)}\" without \"Patient\".");
        }

        // Any field of the new record that the steps below do not assign keeps the value
        // PatientFlashRecord is constructed with.
        var flashRecord = new PatientFlashRecord();

        // Patient properties
        var patient = dtoPatientInformation.Patient;

        // The id is written as it stands; it is the reading direction that generates a new Guid
        // when the stored id is missing.
        flashRecord.PrimaryRecordId = patient.Id;
        flashRecord.MedicalRecordNumber = patient.PatientRecordNumber;
        flashRecord.HospitalId = patient.HospitalId;

        // NicuStatus values other than No and Yes leave the flash field at its default.
        if (patient.NicuStatus == NicuStatus.No)
        {
            flashRecord.NicuStatus = (int)DefaultDataValues.NicuStatusNo;
        }
        else if (patient.NicuStatus == NicuStatus.Yes)
        {
            flashRecord.NicuStatus = (int)DefaultDataValues.NicuStatusYes;
        }

        if (patient.ConsentState == ConsentStatus.Full)
        {
            flashRecord.ConsentState = (int)DefaultDataValues.ConsentStateFull;
        }
        else if (patient.ConsentState == ConsentStatus.Screening)
        {
            flashRecord.ConsentState = (int)DefaultDataValues.ConsentStateScreening;
        }

        if (patient.Protocol == PatientProtocol.NicuBaby)
        {
            flashRecord.PatientProtocol = (int)DefaultDataValues.PatientProtocolNicuBaby;
        }
        else if (patient.Protocol == PatientProtocol.WellBaby)
        {
            flashRecord.PatientProtocol = (int)DefaultDataValues.PatientProtocolWellBaby;
        }

        // Values 1 and 2 must match the integer values of ScreeningConsentType that the reading
        // direction compares against.
        if (patient.ScreeningConsent == ScreeningConsentType.Yes)
        {
            flashRecord.ScreeningConsent = 1;
        }
        else if (patient.ScreeningConsent == ScreeningConsentType.No)
        {
            flashRecord.ScreeningConsent = 2;
        }

        // Only the three known tracking values are encoded; the codes must be the same ones the
        // reading direction compares against.
        if (patient.TrackingConsent == TrackingConsentType.FullTracking)
        {
            flashRecord.TrackingConsent = (int)DefaultDataValues.TrackingConsentFullTracking;
        }
        else if (patient.TrackingConsent == TrackingConsentType.SimpleTracking)
        {
            flashRecord.TrackingConsent = (int)DefaultDataValues.TrackingConsentSimpleTracking;
        }
        else if (patient.TrackingConsent == TrackingConsentType.NoTracking)
        {
            flashRecord.TrackingConsent = (int)DefaultDataValues.TrackingConsentNoTracking;
        }

        // ManagedByTrackingSystem is stored as 1 and ManagedLocally as 0, matching the reading
        // rule that only 1 means tracking-managed; any other PatientType leaves the field at its
        // default.
        if (patient.PatientType == PatientType.ManagedByTrackingSystem)
        {
            flashRecord.IsTrackingPatient = 1;
        }
        else if (patient.PatientType == PatientType.ManagedLocally)
        {
            flashRecord.IsTrackingPatient = 0;
        }

        if (patient.GestationalAge.HasValue)
        {
            // The value is narrowed to ushort, so it must lie within 0 to 65535 to be stored
            // unchanged.
            flashRecord.GestationalAge = (ushort)patient.GestationalAge.Value;
        }

        if (patient.AudiologyReferral.HasValue)
        {
            // True becomes 1 and false becomes 0; a null flag leaves the field at its default.
            flashRecord.IsAudiologyReferral = patient.AudiologyReferral.Value ? 1 : 0;
        }

        flashRecord.ReferralFrom = patient.ReferralFrom;
        flashRecord.ReferralTo = patient.ReferralTo;
        flashRecord.ReferralDate = patient.ReferralTimeStamp;
        flashRecord.ReferralPhone = patient.ReferralPhone;

        // Patient contact
        if (dtoPatientInformation.PatientContact is not null)
        {
            var patientContact = dtoPatientInformation.PatientContact;

            flashRecord.Forename = patientContact.Forename1;
            flashRecord.Surname = patientContact.Surname;
            // The birth date and time are split into a date-only value and a time carried on the
            // 1900 fallback date, mirroring the merge on read.
            flashRecord.DateOfBirth = patientContact.DateOfBirth?.Date;

            // TimeOfBirth is written whenever a birth date exists, even at midnight. For example,
            // a birth date of 2020-05-03 14:30:05 is stored as DateOfBirth 2020-05-03 and
            // TimeOfBirth 1900-01-01 14:30:05, which reading merges back into the same value.
            if (patientContact.DateOfBirth is not null)
            {
                flashRecord.TimeOfBirth = _fallBackDate.Add(new TimeSpan(0,
                    patientContact.DateOfBirth.Value.Hour,
                    patientContact.DateOfBirth.Value.Minute,
                    patientContact.DateOfBirth.Value.Second));
            }


            if (patientContact.Gender == Gender.Male)
            {
                flashRecord.Gender = (int)DefaultDataValues.GenderMale;
            }
            else if (patientContact.Gender == Gender.Female)
            {
                flashRecord.Gender = (int)DefaultDataValues.GenderFemale;
            }
            else if (patientContact.Gender == Gender.Indeterminate)
            {
                flashRecord.Gender = (int)DefaultDataValues.GenderIndeterminate;
            }

            flashRecord.Height = patientContact.Height;

            flashRecord.Weight = patientContact.Weight;

            flashRecord.BirthLocation = patientContact.BirthLocation;

            flashRecord.Title = patientContact.Title;

            flashRecord.Initial = patientContact.Initial;

            flashRecord.AlsoKnownAs = patientContact.AlsoKnownAs;

            // RaceType is taken from Patient, where reading stores it.
            if (patient.RaceTypeId.HasValue)
            {
                flashRecord.RaceType = patient.RaceTypeId;
            }
        }

        // Patient ContactAddress
        if (dtoPatientInformation.PatientContactAddress is not null)
        {
            // All six address fields are copied as they are, null or blank included, overwriting
            // the flash record's defaults.
            var patientContactAddress = dtoPatientInformation.PatientContactAddress;

            flashRecord.Address1 = patientContactAddress.Address1;
            flashRecord.ZipCode = patientContactAddress.Zip;
            flashRecord.City = patientContactAddress.City;
            flashRecord.State = patientContactAddress.State;
            flashRecord.Phone = patientContactAddress.Phone;
            flashRecord.Cellphone = patientContactAddress.CellPhone;
        }

        // Mother Contact
        if (dtoPatientInformation.MotherContact is not null)
        {
            var motherContact = dtoPatientInformation.MotherContact;

            flashRecord.MotherForename = motherContact.Forename1;
            flashRecord.MotherSurname = motherContact.Surname;
            // The mother's birth date is written with its full value, while the reading direction
            // keeps only its date part.
            flashRecord.MotherDoB = motherContact.DateOfBirth;
            flashRecord.MotherId = motherContact.ExternalIdentifier;
            flashRecord.MotherSocialSecurityNumber = motherContact.SocialSecurityNumber;
            flashRecord.Email = motherContact.EMail1;
        }

        // Mother ContactAddress
        if (dtoPatientInformation.MotherContactAddress is not null)
        {
            var motherContactAddress = dtoPatientInformation.MotherContactAddress;

            // These four fields are the only mother address data the flash record holds; they are
            // read back into a new address only when at least one is non-blank.
            flashRecord.MotherStreet = motherContactAddress.Address1;
            flashRecord.MotherZip = motherContactAddress.Zip;
            flashRecord.MotherCity = motherContactAddress.City;
            flashRecord.MotherPhone = motherContactAddress.Phone;
        }

        // Caregiver Contact
        if (dtoPatientInformation.CaregiverContact is not null)
        {
            var caregiverContact = dtoPatientInformation.CaregiverContact;

            // Only the caregiver's names are written, mirroring the two fields that reading uses
            // to decide whether a caregiver contact exists.
            flashRecord.CarerForename = caregiverContact.Forename1;
            flashRecord.CarerSurname = caregiverContact.Surname;
        }

        // Caregiver ContactAddress
        _ = dtoPatientInformation.CaregiverContactAddress;

        return flashRecord;
    }

    /// <summary>
    /// Shared placeholder date, used both for missing creation dates and as the carrier date of a
    /// time of birth.
    /// </summary>
    private readonly DateTime _fallBackDate = new(1900, 1, 1);
    /// <summary>
    /// Set once in the constructor and never null afterwards; its formatter's Normalize is applied
    /// to every record number read from the device.
    /// </summary>
    private readonly IMedicalRecordNumberInformationService _medicalRecordNumberInformationService;
}
