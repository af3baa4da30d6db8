using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords;
using QuareVel.JALROVEX.FlashData.Internal.Model.Records;
using QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration;
using QuareVel.CommentManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Services.FlashDataRecords
{
    /// <summary>
    /// Implements the converter contract with many Convert overloads told apart only by parameter
    /// type. The sequence overloads are the public entry points. The single-record overloads are
    /// internal or private, except the user-profile overload, which is public.
    /// </summary>
    internal class FlashDataRecordConverterService : IConvertFlashDataRecordsService
    {
        /// <summary>
        /// Creates the Patient shell and its mother and carer contacts during device-to-patient
        /// conversion; no other conversion here uses it.
        /// </summary>
        private readonly ICreatePatientService _patientCreationService;
        /// <summary>
        /// Applied only to the medical record number on the way from device to patient; the reverse
        /// conversion copies PatientRecordNumber back without passing it through this service.
        /// </summary>
        private readonly IProvideMedicalRecordNumberNormalizationService _medicalRecordNumberNormalizationService;

        public FlashDataRecordConverterService([NotNull] ICreatePatientService patientCreationService, [NotNull] IProvideMedicalRecordNumberNormalizationService medicalRecordNumberNormalizationService)
        {
            // Both dependencies are checked up front, so a missing one fails when the converter is
            // constructed rather than on the first patient conversion.
            if (patientCreationService == null) throw new ArgumentNullException("patientCreationService");
            if (medicalRecordNumberNormalizationService == null) throw new ArgumentNullException("medicalRecordNumberNormalizationService");
            _patientCreationService = patientCreationService;
            _medicalRecordNumberNormalizationService = medicalRecordNumberNormalizationService;
        }

        /// <summary>
        /// Konvertiert alle als <see cref="DevicePatient"/> <paramref name="devicePatients"/> übergebenen Patienten-Strukturen in Typ-1077-Patienten
        /// und gibt diese als Liste zurück.
        /// </summary>
        /// <param name="devicePatients">die zu konvertierenden <see cref="DevicePatient"/>-Strukturen</param>
        /// <param name="mrnConfiguration">die auf die Patientendaten des Gerätes anzuwendende Konfiguration der Medical Record Number</param>
        /// <returns>alle in <paramref name="devicePatients"/> übergebenen Patienten als Typ-1077-<see cref="Patient"/></returns>
        /// <exception cref="ArgumentNullException">Der Parameter <paramref name="devicePatients"/> ist <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Der Parameter <paramref name="mrnConfiguration"/> ist <c>null</c>.</exception>
        public IEnumerable<Patient> Convert(IEnumerable<DevicePatient> devicePatients, MedicalRecordNumberConfiguration mrnConfiguration)
        {
            // Both arguments are checked before iteration starts, so a null configuration fails
            // even when the sequence is empty.
            if (devicePatients == null) throw new ArgumentNullException("devicePatients");
            if (mrnConfiguration == null) throw new ArgumentNullException("mrnConfiguration");

            // Results go eagerly into a new list, so the source is enumerated once and the
            // returned list does not follow later changes to the source.
            var patients = new List<Patient>();

            foreach (var devicePatient in devicePatients)
            {
                // Null entries are skipped rather than passed on, because the single-patient
                // overload throws on null; the output can therefore be shorter than the input.
                if (devicePatient == null) continue;

                // The per-record overload does the mapping and calls the creation service three
                // times per patient: once for the patient and once each for the mother and carer
                // contacts.
                var patient = Convert(devicePatient, mrnConfiguration);
                patients.Add(patient);
            }

            return patients;
        }

        /// <summary>
        /// Konvertiert den als <see cref="DevicePatient"/> <paramref name="devicePatient"/> übergebenen Patienten in einen Typ-1077-Patienten
        /// und gibt diese zurück.
        /// </summary>
        /// <param name="devicePatient">die zu konvertierende <see cref="DevicePatient"/>-Struktur</param>
        /// <param name="mrnConfiguration">die auf die Patientendaten des Gerätes anzuwendende Konfiguration der Medical Record Number</param>
        /// <returns>der in <paramref name="devicePatient"/> übergebene Patient als Typ-1077-<see cref="Patient"/></returns>
        /// <exception cref="ArgumentNullException">Der Parameter <paramref name="devicePatient"/> ist <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Der Parameter <paramref name="mrnConfiguration"/> ist <c>null</c>.</exception>
        [NotNull]
        internal Patient Convert([NotNull] DevicePatient devicePatient, [NotNull] MedicalRecordNumberConfiguration mrnConfiguration)
        {
            if (devicePatient == null) throw new ArgumentNullException("devicePatient");
            if (mrnConfiguration == null) throw new ArgumentNullException("mrnConfiguration");

            // A device patient without PrimaryRecordId gets a fresh random Guid, so converting the
            // same id-less record twice yields two patients with different ids.
            var patientId = devicePatient.PrimaryRecordId ?? Guid.NewGuid();

            // The two nulls fill the remaining creation arguments; the returned Patient supplies
            // the contact associations and addresses that the later steps look up and fill.
            var patient = _patientCreationService.CreatePatient(patientId, null, null);
            // The device MRN is normalized before it is stored as PatientRecordNumber.
            var medicalRecordNumber = _medicalRecordNumberNormalizationService.Normalize(devicePatient.MedicalRecordNumber);

            patient.PatientRecordNumber = medicalRecordNumber;
            patient.HospitalId = devicePatient.HospitalId;

            // Code 19970 maps to No and 19969 to Yes; any other code leaves NicuStatus as the
            // created patient had it.
            if (devicePatient.NicuStatus == 19970)
            {
                patient.NicuStatus = NicuStatus.No;
            }
            else if (devicePatient.NicuStatus == 19969)
            {
                patient.NicuStatus = NicuStatus.Yes;
            }

            // Checks is the ConsentState-Type Eintrag of device is a "Confirmation" or "Refusal".
            // otherwise it should be "None" as default or explicit "None"
            if (devicePatient.ConsentState == 17153)
            {
                patient.ScreeningConsent = ScreeningConsentType.Yes;
            }
            else if (devicePatient.ConsentState == 17154)
            {
                patient.ScreeningConsent = ScreeningConsentType.Yes;
            }
            else
            {
                // Any ConsentState code other than the two above resets ScreeningConsent to
                // Unknown, so the next step always starts from a value this method set.
                patient.ScreeningConsent = ScreeningConsentType.Unknown;
            }

            // The device ScreeningConsent field takes precedence: 2 gives No and 1 gives Yes,
            // overwriting what ConsentState produced, while any other value keeps that earlier
            // result. For example, ConsentState 17153 with ScreeningConsent 2 ends as No, and with
            // ScreeningConsent 0 it stays Yes.
            if (devicePatient.ScreeningConsent == 2)
            {
                patient.ScreeningConsent = ScreeningConsentType.No;
            }
            else if (devicePatient.ScreeningConsent == 1)
            {
                patient.ScreeningConsent = ScreeningConsentType.Yes;
            }

            // Codes 21505, 21506 and 21507 map to full, simple and no tracking; any other code
            // leaves TrackingConsent untouched.
            if (devicePatient.TrackingConsent == 21505)
            {
                patient.TrackingConsent = TrackingConsentType.FullTracking;
            }
            else if (devicePatient.TrackingConsent == 21506)
            {
                patient.TrackingConsent = TrackingConsentType.SimpleTracking;
            }
            else if (devicePatient.TrackingConsent == 21507)
            {
                patient.TrackingConsent = TrackingConsentType.NoTracking;
            }

            // Only the exact value 1 marks a tracking-system patient; 0 and every other value fall
            // through to ManagedLocally. The reverse conversion writes 0 or 1 back.
            if (devicePatient.IsTrackingPatient == 1)
            {
                patient.PatientType = PatientType.ManagedByTrackingSystem;
            }
            else
            {
                patient.PatientType = PatientType.ManagedLocally;
            }

            // The first contact whose relation is Patient holds the personal data. If the created
            // patient has no such association, the null-conditional yields null and every contact
            // and address field below is skipped.
            var patientContact = patient.PatientContactAssociations.FirstOrDefault(pca => pca.RelationToPatient == ContactRelationType.Patient)?.Contact;

            if (patientContact != null)
            {
                // Only the date part is kept, so a time of day on the device record is dropped; a
                // null birth date stays null.
                patientContact.DateOfBirth = devicePatient.DateOfBirth?.Date;
                patientContact.Forename1 = devicePatient.Forename;
                patientContact.Surname = devicePatient.Surname;

                // Codes 18177, 18178 and 18179 map to male, female and indeterminate, the same
                // pairs the reverse conversion writes; other codes leave Gender as created.
                if (devicePatient.Gender == 18177)
                {
                    patientContact.Gender = Gender.Male;
                }
                else if (devicePatient.Gender == 18178)
                {
                    patientContact.Gender = Gender.Female;
                }
                else if (devicePatient.Gender == 18179)
                {
                    patientContact.Gender = Gender.Indeterminate;
                }

                // The remaining fields are copied as they stand, nulls included, so a blank device
                // field overwrites whatever the created contact held.
                patientContact.Height = devicePatient.Height;
                patientContact.Weight = devicePatient.Weight;

                patientContact.BirthLocation = devicePatient.BirthLocation;

                patientContact.LanguageCode = devicePatient.LanguageCode;
                patientContact.NationalityCode = devicePatient.Nationality;
                patientContact.Title = devicePatient.Title;
                patientContact.Initial = devicePatient.Initial;
                patientContact.AlsoKnownAs = devicePatient.AlsoKnownAs;
                patientContact.SocialSecurityNumber = devicePatient.SocialSecurityNumber;
                patientContact.EMail1 = devicePatient.EMail1;
                patientContact.EMail2 = devicePatient.EMail2;
            }

            // The primary address is looked up only when the patient contact exists; a contact
            // without a Primary address association gets no address data.
            if (patientContact != null)
            {
                var contactHomeAddress = patientContact.ContactToContactAddressAssociations.FirstOrDefault(ccaa => ccaa.AddressType == AddressType.Primary)?.ContactAddress;

                if (contactHomeAddress != null)
                {
                    contactHomeAddress.Address1 = devicePatient.Address1;
                    contactHomeAddress.Address2 = devicePatient.Address2;

                    contactHomeAddress.Zip = devicePatient.ZipCode;
                    contactHomeAddress.City = devicePatient.City;
                    contactHomeAddress.State = devicePatient.State;
                    contactHomeAddress.Country = devicePatient.Country;

                    contactHomeAddress.Phone = devicePatient.Phone;
                    contactHomeAddress.CellPhone = devicePatient.Cellphone;
                    contactHomeAddress.Fax = devicePatient.Fax;
                }
            }

            // Mother and carer contacts are requested for every device patient, even when all
            // their device fields are null, and their values are then copied as they stand.
            var patientMother = _patientCreationService.CreatePatientContact(patient, ContactRelationType.BirthMother);
            patientMother.Forename1 = devicePatient.MotherForename;
            patientMother.Surname = devicePatient.MotherSurname;
            // As for the patient, only the date part of the mother's birth date is kept.
            patientMother.DateOfBirth = devicePatient.MotherDoB?.Date;

            // Only street, zip, city and phone go to the mother's primary address, and only if the
            // created contact has a Primary address association.
            var motherHomeAddress = patientMother.ContactToContactAddressAssociations.FirstOrDefault(ccaa => ccaa.AddressType == AddressType.Primary)?.ContactAddress;

            if (motherHomeAddress != null)
            {
                motherHomeAddress.Address1 = devicePatient.MotherStreet;
                motherHomeAddress.Zip = devicePatient.MotherZip;
                motherHomeAddress.City = devicePatient.MotherCity;
                motherHomeAddress.Phone = devicePatient.MotherPhone;
            }

            // The carer is created with the PreferredContact relation and receives names only.
            var patientCarer = _patientCreationService.CreatePatientContact(patient, ContactRelationType.PreferredContact);
            patientCarer.Forename1 = devicePatient.CarerForename;
            patientCarer.Surname = devicePatient.CarerSurname;

            return patient;
        }

        ///  <summary>
        ///  Konvertiert alle als <see cref="QuareVel.PatientManagement.Model.Patient"/> <paramref name="patients"/> übergebenen Patienten in
        /// <see cref="DevicePatient"/>-Strukturen
        ///  und gibt diese als Liste zurück.
        ///  </summary>
        ///  <param name="patients">die zu konvertierenden <see cref="QuareVel.PatientManagement.Model.Patient"/>s</param>
        ///  <returns>alle in <paramref name="patients"/> übergebenen Patienten als <see cref="DevicePatient"/>-Struktur</returns>
        /// <exception cref="ArgumentNullException">Der Parameter <paramref name="patients"/> ist <c>null</c>.</exception>
        [NotNull]
        public IEnumerable<DevicePatient> Convert(IEnumerable<Patient> patients)
        {
            // Works like the device-bound list conversion: the argument is checked, null patients
            // are skipped, and results go into a new list.
            if (patients == null) throw new ArgumentNullException("patients");

            var devicePatients = new List<DevicePatient>();

            foreach (var patient in patients)
            {
                if (patient == null) continue;

                // Each patient is mapped by the private single-patient overload, which reads only
                // part of the model.
                var devicePatient = Convert(patient);
                devicePatients.Add(devicePatient);
            }

            return devicePatients;
        }

        /// <summary>
        ///  Konvertiert den als <see cref="QuareVel.PatientManagement.Model.Patient"/> <paramref name="patient"/> übergebenen Patienten in eine <see cref="DevicePatient"/>-Struktur
        ///  und gibt diese zurück.
        ///  </summary>
        ///  <param name="patient">der zu konvertierende <see cref="QuareVel.PatientManagement.Model.Patient"/></param>
        ///  <returns>der in <paramref name="patient"/> übergebene <see cref="QuareVel.PatientManagement.Model.Patient"/> als <see cref="DevicePatient"/>-Struktur</returns>
        /// <exception cref="ArgumentNullException">Der Parameter <paramref name="patient"/> ist <c>null</c>.</exception>
        [NotNull]
        private DevicePatient Convert([NotNull] Patient patient)
        {
            if (patient == null) throw new ArgumentNullException("patient");

            // Id and record number are copied unchanged; the record number is not passed through
            // the normalization service in this direction.
            var devicePatient = new DevicePatient
            {
                PrimaryRecordId = patient.Id,
                MedicalRecordNumber = patient.PatientRecordNumber
            };

            // Only names, birth date, gender, three primary-address fields and the patient type
            // are written into the DevicePatient. Consent, NICU status, the other contact fields,
            // and the mother and carer contacts are not written.
            var patientContact = patient.PatientContactAssociations.FirstOrDefault(pca => pca.RelationToPatient == ContactRelationType.Patient)?.Contact;

            if (patientContact != null)
            {
                devicePatient.Forename = patientContact.Forename1;
                devicePatient.Surname = patientContact.Surname;
                // A time of day on the contact's birth date is dropped, and null stays null.
                devicePatient.DateOfBirth = patientContact.DateOfBirth?.Date;

                // Writes the gender codes that the device-to-patient conversion reads; any other
                // Gender value leaves the device Gender at its initial value.
                switch (patientContact.Gender)
                {
                    case Gender.Male:
                        devicePatient.Gender = 18177;
                        break;
                    case Gender.Female:
                        devicePatient.Gender = 18178;
                        break;
                    case Gender.Indeterminate:
                        devicePatient.Gender = 18179;
                        break;
                }

                // Only Address1, City and Zip are written back, taken from the first Primary
                // address association.
                var contactAddress = patientContact.ContactToContactAddressAssociations.FirstOrDefault(ccaa => ccaa.AddressType == AddressType.Primary)?.ContactAddress;
                if (contactAddress != null)
                {
                    devicePatient.Address1 = contactAddress.Address1;
                    devicePatient.City = contactAddress.City;
                    devicePatient.ZipCode = contactAddress.Zip;
                }
            }

            // Writes 0 or 1 for the two known patient types; any other PatientType leaves
            // IsTrackingPatient at its initial value.
            switch (patient.PatientType)
            {
                case PatientType.ManagedLocally:
                    devicePatient.IsTrackingPatient = 0;
                    break;
                case PatientType.ManagedByTrackingSystem:
                    devicePatient.IsTrackingPatient = 1;
                    break;
            }

            return devicePatient;
        }

        /// <summary>
        /// The argument is checked, null entries are skipped, and the rest are converted in input
        /// order into a new list.
        /// </summary>
        public IEnumerable<PatientStatusInformation> Convert(IEnumerable<DevicePatientStatusInformation> devicePatientStatusInformationList)
        {
            if (devicePatientStatusInformationList == null) throw new ArgumentNullException("devicePatientStatusInformationList");

            var patientStatusInformationList = new List<PatientStatusInformation>();

            // The input is reused when it is already an array; otherwise it is copied once with
            // ToArray before the loop.
            var devicePatientStatusInformations = devicePatientStatusInformationList as DevicePatientStatusInformation[] ?? devicePatientStatusInformationList.ToArray();
            foreach (var devicePatientStatusInformation in devicePatientStatusInformations)
            {
                if (devicePatientStatusInformation == null) continue;

                var patientStatusInformation = Convert(devicePatientStatusInformation);
                patientStatusInformationList.Add(patientStatusInformation);
            }

            return patientStatusInformationList;
        }

        [NotNull]
        internal PatientStatusInformation Convert([NotNull] DevicePatientStatusInformation devicePatientStatusInformation)
        {
            if (devicePatientStatusInformation == null) throw new ArgumentNullException("devicePatientStatusInformation");

            var patientStatusInformation = new PatientStatusInformation();

            // A missing PrimaryRecordId or ReferenceId leaves Id or PatientId at its initial value
            // instead of throwing.
            if (devicePatientStatusInformation.PrimaryRecordId.HasValue)
            {
                patientStatusInformation.Id = devicePatientStatusInformation.PrimaryRecordId.Value;
            }

            if (devicePatientStatusInformation.ReferenceId.HasValue)
            {
                patientStatusInformation.PatientId = devicePatientStatusInformation.ReferenceId.Value;
            }
            // FacilityId, Role, Attendance and Reassessment pass through unchanged, and RoleText
            // is stored as RoleName.
            patientStatusInformation.FacilityId = devicePatientStatusInformation.FacilityId;

            patientStatusInformation.Role = devicePatientStatusInformation.Role;
            patientStatusInformation.RoleName = devicePatientStatusInformation.RoleText;

            patientStatusInformation.Attendance = devicePatientStatusInformation.Attendance;
            patientStatusInformation.Reassessment = devicePatientStatusInformation.Reassessment;

            // Result is read by position: index 0 is the left ear and index 1 the right ear. A
            // null or empty array sets neither, an array of length 1 sets only the left ear, and
            // entries beyond index 1 are ignored.
            var resultData = devicePatientStatusInformation.Result;

            if (resultData != null)
            {
                if (resultData.Length > 0)
                {
                    patientStatusInformation.ResultLeftEar = resultData[0];

                    if (resultData.Length > 1)
                    {
                        patientStatusInformation.ResultRightEar = resultData[1];
                    }
                }
            }

            patientStatusInformation.IcdCodeLeftEar = devicePatientStatusInformation.IcdCodeLeftEar;
            patientStatusInformation.IcdCodeRightEar = devicePatientStatusInformation.IcdCodeRightEar;

            patientStatusInformation.Comment = devicePatientStatusInformation.Comment;
            patientStatusInformation.TestReferences = devicePatientStatusInformation.TestReferences;

            // The device's UserId becomes UserAccountId.
            patientStatusInformation.UserAccountId = devicePatientStatusInformation.UserId;

            // CreationDate becomes StatusCreationDate without any conversion.
            patientStatusInformation.StatusCreationDate = devicePatientStatusInformation.CreationDate;

            return patientStatusInformation;
        }

        /// <summary>
        /// The argument is checked and null comments are skipped; every other record yields exactly
        /// one FreeTextComment.
        /// </summary>
        public IEnumerable<FreeTextComment> Convert(IEnumerable<DeviceFreeTextComment> deviceFreeTextCommentList)
        {
            if (deviceFreeTextCommentList == null) throw new ArgumentNullException("deviceFreeTextCommentList");

            var freeTextCommentList = new List<FreeTextComment>();

            foreach (var deviceFreeTextComment in deviceFreeTextCommentList)
            {
                if (deviceFreeTextComment == null) continue;

                var freeTextComment = Convert(deviceFreeTextComment);
                freeTextCommentList.Add(freeTextComment);
            }

            return freeTextCommentList;
        }

        [NotNull]
        internal FreeTextComment Convert([NotNull] DeviceFreeTextComment deviceFreeTextComment)
        {
            if (deviceFreeTextComment == null) throw new ArgumentNullException("deviceFreeTextComment");

            var freeTextComment = new FreeTextComment();

            // Missing ids leave the comment's Id or ReferenceId at their initial values.
            if (deviceFreeTextComment.PrimaryRecordId.HasValue)
            {
                freeTextComment.Id = deviceFreeTextComment.PrimaryRecordId.Value;
            }

            if (deviceFreeTextComment.ReferenceId.HasValue)
            {
                freeTextComment.ReferenceId = deviceFreeTextComment.ReferenceId.Value;
            }

            // Text is copied as is. The creation date that follows is assigned through the Comment
            // type, so the member declared on Comment receives it.
            freeTextComment.Text = deviceFreeTextComment.Text;

            ((Comment)freeTextComment).CreationDate = deviceFreeTextComment.CreationDate;

            // The device's UserId becomes UserAccountId, as for status records.
            freeTextComment.UserAccountId = deviceFreeTextComment.UserId;

            return freeTextComment;
        }

        /// <summary>
        /// Records the single overload rejects by returning null are dropped along with null
        /// entries.
        /// </summary>
        public IEnumerable<PredefinedCommentAssociation> Convert(IEnumerable<DevicePredefinedCommentAssociation> devicePredefinedCommentAssociationList)
        {
            if (devicePredefinedCommentAssociationList == null) throw new ArgumentNullException("devicePredefinedCommentAssociationList");

            var predefinedCommentAssociationList = new List<PredefinedCommentAssociation>();

            foreach (var devicePredefinedCommentAssociation in devicePredefinedCommentAssociationList)
            {
                if (devicePredefinedCommentAssociation == null) continue;

                var predefinedCommentAssociation = Convert(devicePredefinedCommentAssociation);

                if (predefinedCommentAssociation != null)
                {
                    predefinedCommentAssociationList.Add(predefinedCommentAssociation);
                }
            }

            return predefinedCommentAssociationList;
        }

        [CanBeNull]
        internal PredefinedCommentAssociation Convert([NotNull] DevicePredefinedCommentAssociation devicePredefinedCommentAssociation)
        {
            if (devicePredefinedCommentAssociation == null) throw new ArgumentNullException("devicePredefinedCommentAssociation");

            // A record without a predefined comment id is turned into null, which the list
            // overload discards.
            if (devicePredefinedCommentAssociation.PredefinedCommentId == Guid.Empty) return null;

            var predefinedCommentAssociation = new PredefinedCommentAssociation();

            // A missing or empty PrimaryRecordId is replaced by a new Guid, so the association
            // always gets an id.
            if (devicePredefinedCommentAssociation.PrimaryRecordId.HasValue && devicePredefinedCommentAssociation.PrimaryRecordId.Value != Guid.Empty)
            {
                predefinedCommentAssociation.AssociationId = devicePredefinedCommentAssociation.PrimaryRecordId.Value;
            }
            else
            {
                predefinedCommentAssociation.AssociationId = Guid.NewGuid();
            }

            if (devicePredefinedCommentAssociation.ReferenceId.HasValue)
            {
                predefinedCommentAssociation.ReferenceId = devicePredefinedCommentAssociation.ReferenceId.Value;
            }
            // The predefined comment id, already known to be non-empty here, is copied as is.
            predefinedCommentAssociation.PredefinedCommentId = devicePredefinedCommentAssociation.PredefinedCommentId;

            // A missing creation date becomes the default value of its type rather than null.
            predefinedCommentAssociation.CreationDate = devicePredefinedCommentAssociation.CreationDate.GetValueOrDefault();

            predefinedCommentAssociation.UserAccountId = devicePredefinedCommentAssociation.UserId;

            return predefinedCommentAssociation;
        }

        /// <summary>
        /// The argument is checked, and both null entries and records whose single conversion
        /// returns null are left out.
        /// </summary>
        public IEnumerable<PatientRiskIndicator> Convert(IEnumerable<DeviceRiskIndicatorAssociation> deviceRiskIndicatorAssociationList)
        {
            if (deviceRiskIndicatorAssociationList == null) throw new ArgumentNullException("deviceRiskIndicatorAssociationList");

            var patientRiskIndicatorList = new List<PatientRiskIndicator>();

            foreach (var deviceRiskIndicatorAssociation in deviceRiskIndicatorAssociationList)
            {
                if (deviceRiskIndicatorAssociation == null) continue;

                var patientRiskIndicator = Convert(deviceRiskIndicatorAssociation);
                if (patientRiskIndicator != null)
                {
                    patientRiskIndicatorList.Add(patientRiskIndicator);
                }
            }

            return patientRiskIndicatorList;
        }

        [CanBeNull]
        internal PatientRiskIndicator Convert([NotNull] DeviceRiskIndicatorAssociation type1077RiskIndicatorAssociation)
        {
            if (type1077RiskIndicatorAssociation == null) throw new ArgumentNullException("type1077RiskIndicatorAssociation");

            // An empty RiskIndicatorId yields null, which the list overload drops.
            if (type1077RiskIndicatorAssociation.RiskIndicatorId == Guid.Empty) return null;

            var patientRiskIndicator = new PatientRiskIndicator();

            // Without a ReferenceId the PatientId stays at its initial value; the indicator id and
            // value are copied unchanged.
            if (type1077RiskIndicatorAssociation.ReferenceId.HasValue)
            {
                patientRiskIndicator.PatientId = type1077RiskIndicatorAssociation.ReferenceId.Value;
            }

            patientRiskIndicator.RiskIndicatorId = type1077RiskIndicatorAssociation.RiskIndicatorId;

            patientRiskIndicator.RiskIndicatorValue = type1077RiskIndicatorAssociation.RiskIndicatorValue;

            return patientRiskIndicator;
        }

        /// <summary>
        /// Konvertiert alle übergebenen <paramref name="type1077Users"/> in <see cref="QuareVel.UserManagement.Model.User"/>s und gibt diese zurück.
        /// </summary>
        /// <param name="type1077Users">Die zu konvertierenden Benutzer-Records der Typ 1077 Datenbank.</param>
        /// <returns>alle übergebenen Typ-1077-Benutzer</returns>
        public IEnumerable<User> Convert(IEnumerable<DeviceUser> type1077Users)
        {
            // Null users are skipped; each remaining record is converted with the single
            // DeviceUser overload.
            var users = new List<User>();

            foreach (var type1077User in type1077Users)
            {
                if (type1077User == null) continue;
                var user = Convert(type1077User);
                users.Add(user);
            }

            return users;
        }

        /// <summary>
        /// Konvertiert alle übergebenen <paramref name="users"/> in <see cref="QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration.DeviceUser"/>s und gibt diese zurück.
        /// </summary>
        /// <param name="users">Die Benutzer, die in Records konvertiert werden sollen.</param>
        /// <param name="makeUsersTrackingUsers">Gibt an, ob alle Benutzer als Tracking-Benutzer konvertiert werden sollen.</param>
        /// <returns>alle übergebenen <see cref="QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration.DeviceUser"/>s</returns>
        public IEnumerable<DeviceUser> Convert(IEnumerable<User> users, bool makeUsersTrackingUsers = false)
        {
            // The tracking switch applies to every user in the sequence alike, and null users are
            // skipped.
            var type1077Users = new List<DeviceUser>();

            foreach (var user in users)
            {
                if (user == null) continue;
                var type1077User = Convert(user, makeUsersTrackingUsers);
                type1077Users.Add(type1077User);
            }

            return type1077Users;
        }

        /// <summary>
        /// Konvertiert den als Parameter <paramref name="user"/> übergebenen <see cref="QuareVel.UserManagement.Model.User"/> in einen <see cref="DeviceUser"/>-Record und gibt diesen zurück.
        /// </summary>
        /// <param name="user">Der Benutzer, der in Record konvertiert werden soll.</param>
        /// <param name="makeUsersTrackingUsers">Gibt an, ob der Benutzer als Tracking-Benutzer konvertiert werden soll.</param>
        /// <returns>der übergebene <see cref="QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration.DeviceUser"/></returns>
        [NotNull]
        internal DeviceUser Convert([NotNull] User user, bool makeUsersTrackingUsers = false)
        {
            if (user == null) throw new ArgumentNullException("user");
            // Id, login name, names, login id, language, salt and profile id are copied one to
            // one.
            var deviceUser = new DeviceUser
            {
                PrimaryRecordId = user.Id,
                LoginName = user.LoginName,
                Forename = user.Forename,
                Surname = user.Surname,
                LoginId = user.LoginId,
                Language = user.Language,
                PasswordSalt = user.PasswordSalt,
                ProfileId = user.ProfileId
            };

            if (makeUsersTrackingUsers)
            {
                // The tracking flag is OR-ed onto the user's existing Flags, so flags the user
                // already has are kept. A null Flags starts from None, which gives just
                // IncludedInWorkList. The result is narrowed to short because DeviceUser.Flags is stored
                // that way.
                deviceUser.Flags = (short)(((User.UserFlags?)user.Flags ?? User.UserFlags.None) | User.UserFlags.IncludedInWorkList);
            }
            else
            {
                // Without the tracking switch, the stored flags pass through unchanged.
                deviceUser.Flags = user.Flags;
            }

            // A null or empty password is not copied, so the record keeps its initial Password
            // value.
            if (!string.IsNullOrEmpty(user.Password))
            {
                deviceUser.Password = user.Password;
            }

            return deviceUser;
        }

        /// <summary>
        /// Konvertiert den übergebenen <paramref name="deviceUser"/> in einen <see cref="QuareVel.UserManagement.Model.User"/> und gibt diesen zurück.
        /// </summary>
        /// <param name="deviceUser">Der zu konvertierende Record.</param>
        /// <returns>der konvertierte <see cref="QuareVel.UserManagement.Model.User"/></returns>
        [NotNull]
        internal User Convert([NotNull] DeviceUser deviceUser)
        {
            if (deviceUser == null) throw new ArgumentNullException("deviceUser");
            // A missing PrimaryRecordId becomes Guid.Empty here, whereas patient conversion
            // generates a new Guid; Flags are copied as stored on the device.
            var user = new User
            {
                Id = deviceUser.PrimaryRecordId ?? Guid.Empty,
                LoginName = deviceUser.LoginName,
                Forename = deviceUser.Forename,
                Surname = deviceUser.Surname,
                LoginId = deviceUser.LoginId,
                Language = deviceUser.Language,
                PasswordSalt = deviceUser.PasswordSalt,
                ProfileId = deviceUser.ProfileId,
                Flags = deviceUser.Flags
            };

            // The same password rule applies in this direction: a null or empty value leaves
            // User.Password at its initial value.
            if (!string.IsNullOrEmpty(deviceUser.Password))
            {
                user.Password = deviceUser.Password;
            }

            return user;
        }

        /// <summary>
        /// Konvertiert alle in <paramref name="deviceUserProfiles"/> übergebenen Records in ihre entsprechenden Modell-Strukturen.
        /// </summary>
        /// <param name="deviceUserProfiles">Das Benutzerprofil der Typ 1077 Datenbank.</param>
        /// <returns>die konvertierten <see cref="QuareVel.ProfileManagement.Model.UserProfile"/>s</returns>
        public IEnumerable<UserProfile> Convert(IEnumerable<DeviceUserProfile> deviceUserProfiles)
        {
            // Null entries and profiles without a PrimaryRecordId are left out of the result.
            var convertedUserProfiles = new List<UserProfile>();

            foreach (var deviceUserProfile in deviceUserProfiles)
            {
                if (deviceUserProfile == null) continue;

                var userProfile = Convert(deviceUserProfile);
                if (userProfile != null)
                {
                    convertedUserProfiles.Add(userProfile);
                }
            }

            return convertedUserProfiles;
        }

        /// <summary>
        /// Konvertiert das in <paramref name="deviceUserProfile"/> übergebene Rerord in seine entsprechende Modell-Struktur.
        /// </summary>
        /// <param name="deviceUserProfile">Das Profil eines Benutzers der Typ 1077 Datenbank.</param>
        /// <returns>ein <see cref="QuareVel.ProfileManagement.Model.UserProfile"/></returns>
        [CanBeNull]
        public UserProfile Convert([NotNull] DeviceUserProfile deviceUserProfile)
        {
            // A profile record without PrimaryRecordId yields null. The id is needed because it
            // becomes both the profile's Id and the ProfileId of every permission association.
            if (!deviceUserProfile.PrimaryRecordId.HasValue) return null;

            var profileAccessPermissionAssociations = new ObservableCollection<ProfileAccessPermissionAssociation>();

            // Walks the ten permission slots in order. The continue in each case skips to the next
            // slot when the slot is empty, so only filled slots add an association, always with
            // AccessPermissionFlag true. For example, with only Permission1 = 5 and Permission3 =
            // 7 set, two associations are created, for permission ids 5 and 7.
            for (var permissionSlotNumber = 0; permissionSlotNumber < 10; permissionSlotNumber++)
            {
                switch (permissionSlotNumber)
                {
                    case 0: // Permission 1
                        if (!deviceUserProfile.Permission1.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission1.Value, AccessPermissionFlag = true });
                        break;
                    case 1: // Permission 2
                        if (!deviceUserProfile.Permission2.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission2.Value, AccessPermissionFlag = true });
                        break;
                    case 2: // Permission 3
                        if (!deviceUserProfile.Permission3.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission3.Value, AccessPermissionFlag = true });
                        break;
                    case 3: // Permission 4
                        if (!deviceUserProfile.Permission4.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission4.Value, AccessPermissionFlag = true });
                        break;
                    case 4: // Permission 5
                        if (!deviceUserProfile.Permission5.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission5.Value, AccessPermissionFlag = true });
                        break;
                    case 5: // Permission 6
                        if (!deviceUserProfile.Permission6.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission6.Value, AccessPermissionFlag = true });
                        break;
                    case 6: // Permission 7
                        if (!deviceUserProfile.Permission7.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission7.Value, AccessPermissionFlag = true });
                        break;
                    case 7: // Permission 8
                        if (!deviceUserProfile.Permission8.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission8.Value, AccessPermissionFlag = true });
                        break;
                    case 8: // Permission 9
                        if (!deviceUserProfile.Permission9.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission9.Value, AccessPermissionFlag = true });
                        break;
                    case 9: // Permission 10
                        if (!deviceUserProfile.Permission10.HasValue) continue;
                        profileAccessPermissionAssociations.Add(new ProfileAccessPermissionAssociation { ProfileId = deviceUserProfile.PrimaryRecordId.Value, AccessPermissionId = deviceUserProfile.Permission10.Value, AccessPermissionFlag = true });
                        break;
                }
            }

            // Name and Description are set to empty strings, and the collected associations are
            // attached.
            var userProfile = new UserProfile
            {
                Id = deviceUserProfile.PrimaryRecordId.Value,
                Name = String.Empty,
                Description = String.Empty,
                ProfileAccessPermissionAssociations = profileAccessPermissionAssociations
            };

            return userProfile;
        }

        /// <summary>
        /// Elements are passed straight to the single conversion, which throws on null, so a null
        /// element ends the whole call with an exception.
        /// </summary>
        public IEnumerable<ExtendedInstrumentInformation> Convert(IEnumerable<ExtendedDeviceInformation> deviceInstrumentInformation)
        {
            var bag = new ConcurrentBag<ExtendedInstrumentInformation>();

            foreach (var current in deviceInstrumentInformation)
            {
                var extendedInstrumentInformation = Convert(current);
                if (extendedInstrumentInformation != null)
                {
                    bag.Add(extendedInstrumentInformation);
                }
            }

            // ToArray on the ConcurrentBag returns a new array whose order is not guaranteed to
            // follow the input order.
            return bag.ToArray();
        }

        private ExtendedInstrumentInformation Convert([NotNull] ExtendedDeviceInformation deviceInformation)
        {
            if (deviceInformation == null) throw new ArgumentNullException("deviceInformation");

            // SerialNumber is formatted through string interpolation, and the firmware build,
            // memory and battery values are cast to the target types.
            var extendedInstrumentInformation = new ExtendedInstrumentInformation
            {
                Name = deviceInformation.Name,
                SerialNumber = $"{deviceInformation.SerialNumber}",
                DeviceType = deviceInformation.InstrumentType,
                FirmwareBuildNumber = (long)deviceInformation.FirmwareBuildNumber,
                Language = deviceInformation.InstrumentLanguage,
                LanguagePackName = deviceInformation.LanguagePackName,
                UsedStorage = (ulong)deviceInformation.UsedMemory,
                TotalStorage = (ulong)deviceInformation.TotalMemory,
                BatteryState = (uint)deviceInformation.BatteryState
            };

            // Status codes 0, 1 and 2 map to Ok, FlashRuntimeError and IncompleteConfiguration;
            // any other code leaves InstrumentStatus at its initial value.
            switch (deviceInformation.InstrumentStatus)
            {
                case 1:
                    extendedInstrumentInformation.InstrumentStatus = HealthStatus.FlashRuntimeError;
                    break;
                case 2:
                    extendedInstrumentInformation.InstrumentStatus = HealthStatus.IncompleteConfiguration;
                    break;
                case 0:
                    extendedInstrumentInformation.InstrumentStatus = HealthStatus.Ok;
                    break;
            }

            return extendedInstrumentInformation;
        }

        /// <summary>
        /// As with instrument information, a null element reaches the single conversion and raises
        /// ArgumentNullException.
        /// </summary>
        public IEnumerable<QuareVel.JALROVEX.Model.DeviceManagement.License> Convert(IEnumerable<DeviceLicenseInformation> deviceLicenseInformation)
        {
            var bag = new ConcurrentBag<QuareVel.JALROVEX.Model.DeviceManagement.License>();

            foreach (var current in deviceLicenseInformation)
            {
                var license = Convert(current);
                if (license != null)
                {
                    bag.Add(license);
                }
            }

            // As above, the returned array's order is not tied to the input order.
            return bag.ToArray();
        }

        private QuareVel.JALROVEX.Model.DeviceManagement.License Convert([NotNull] DeviceLicenseInformation deviceInformation)
        {
            if (deviceInformation == null) throw new ArgumentNullException("deviceInformation");

            // HasCommunicationLicense is true only when bit 0x40000000 of BasicLicense is set, and
            // other bits are ignored. For example, 0x40000001 gives true and 0x3FFFFFFF gives
            // false.
            var license = new QuareVel.JALROVEX.Model.DeviceManagement.License
            {
                HasCommunicationLicense = (deviceInformation.BasicLicense & 0x40000000) == 0x40000000
            };

            // InstalledModules is cut into consecutive four-character pieces: the lookbehind with
            // \G matches right after every four characters counted from the previous split point.
            // A ten-character string therefore yields pieces of 4, 4 and 2 characters. A null,
            // empty or whitespace-only string leaves the property unset.
            if (!string.IsNullOrWhiteSpace(deviceInformation.InstalledModules))
            {
                license.InstalledModules = Regex.Split(deviceInformation.InstalledModules, @"(?<=\G.{4})", RegexOptions.Singleline);
            }

            // SupportedModules is split the same way into twelve-character pieces; for example, 30
            // characters give pieces of 12, 12 and 6.
            if (!string.IsNullOrWhiteSpace(deviceInformation.SupportedModules))
            {
                license.SupportedModules = Regex.Split(deviceInformation.SupportedModules, @"(?<=\G.{12})", RegexOptions.Singleline);
            }

            // The timestamp is read as seconds after the Unix epoch base built here, with no
            // time-zone kind attached; for example, 86400 lands exactly one day after the base.
            // Zero or negative values leave InstallationDate unset.
            if (deviceInformation.InstalledLicenseTimestamp > 0)
            {
                license.InstallationDate = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(deviceInformation.InstalledLicenseTimestamp);
            }

            return license;
        }
    }
}
