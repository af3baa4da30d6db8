/*
 * Turns patient DTOs into PatientFlashRecord objects for flash records. It gives each patient only
 * the risk indicators that belong to it, maps coded DTO values onto DefaultDataValues constants,
 * and trims text fields, turning blank text into null. It splits the birth timestamp into a date
 * part and a time-of-day part. When a patient has risk indicators, it writes a summary of yes and
 * unknown counts, with suffixes looked up in the device culture and falling back to "en".
 */
using System;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.PatientManagement;
using QuareVel.Dto.PatientManagement;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.RiskIndicatorManagement.Model;
using DefaultDataValues = QuareVel.InstrumentManagement.Model.DefaultDataValues;
using QuareVel.JALROVEX.Model;
using System.Resources;
using System.Globalization;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataRecords.PatientManagement
{
    internal partial class DtoDevicePatientConverterService : IConvertDtoDevicePatientService
    {
        #region Fields

        /// <summary>
        /// The Lazy wrapper reads the resource manager on the first GetLocalizedString call.
        /// Lazy&lt;T&gt;'s default mode lets only one thread create the value.
        /// </summary>
        private readonly Lazy<ResourceManager> _lazyResourceManager;
        /// <summary>
        /// Holds the fixed day that TimeOfBirth is placed on, so only the time of day in that value
        /// carries meaning.
        /// </summary>
        private readonly DateTime _fallBackDate = new DateTime(1900, 1, 1);

        #endregion

        #region Constructors

        public DtoDevicePatientConverterService()
        {
            // Lazy loading
            _lazyResourceManager = new Lazy<ResourceManager>(() =>
            {
                return AsagModelResources.ResourceManager;
            });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Throws on a null patient sequence and treats null risk indicators as none. It returns
        /// one record per input patient, in input order. A null patient element makes the private
        /// overload throw ArgumentNullException.
        /// </summary>
        public IEnumerable<PatientFlashRecord> Convert(IEnumerable<DtoDevicePatient> dtoDevicePatients, IEnumerable<PatientRiskIndicator> patientRiskIndicators, string deviceCulture)
        {
            if (dtoDevicePatients == null)
            {
                throw new ArgumentNullException(nameof(dtoDevicePatients));
            }
            
            // The indicators are materialized once, so the caller's sequence is enumerated a
            // single time and not once per patient.
            List<PatientRiskIndicator> patientRiskIndicatorList = patientRiskIndicators?.ToList() ?? new List<PatientRiskIndicator>();
            
            List<PatientFlashRecord> devicePatients = new List<PatientFlashRecord>();

            foreach (DtoDevicePatient dtoDevicePatient in dtoDevicePatients)
            {
                // This filter is deferred and only runs when the private Convert calls ToList on
                // it.
                IEnumerable<PatientRiskIndicator> patientRiskIndicatorInformation = patientRiskIndicatorList
                    .Where(pr => pr != null && pr.PatientId == dtoDevicePatient.Id);

                PatientFlashRecord devicePatient = Convert(dtoDevicePatient, patientRiskIndicatorInformation, deviceCulture);
                devicePatients.Add(devicePatient);
            }

            return devicePatients;
        }

        /// <summary>
        /// Builds one record. Coded fields further down, such as NicuStatus, ConsentState and
        /// Gender, are only assigned when the DTO holds a listed code. Any other value leaves the
        /// record's default in place.
        /// </summary>
        private PatientFlashRecord Convert(DtoDevicePatient dtoDevicePatient, IEnumerable<PatientRiskIndicator> patientRiskIndicators, string deviceCulture)
        {
            if (dtoDevicePatient == null)
            {
                throw new ArgumentNullException(nameof(dtoDevicePatient));
            }

            // GetString leaves identifiers that are blank or whitespace as null rather than empty.
            var result = new PatientFlashRecord()
            {
                PrimaryRecordId = dtoDevicePatient.Id,
                MedicalRecordNumber = GetString(dtoDevicePatient.MedicalRecordNumber),
                HospitalId = GetString(dtoDevicePatient.HospitalId)
            };

            // NicuStatus
            if (dtoDevicePatient.NicuStatus == 0)
                result.NicuStatus = (int)DefaultDataValues.NicuStatusNo;
            else if (dtoDevicePatient.NicuStatus == 1)
                result.NicuStatus = (int)DefaultDataValues.NicuStatusYes;

            // ConsentState
            if (dtoDevicePatient.ConsentState == 4)
                result.ConsentState = (int)DefaultDataValues.ConsentStateFull;
            else if (dtoDevicePatient.ConsentState == 2)
                result.ConsentState = (int)DefaultDataValues.ConsentStateScreening;

            //PatientProtocol
            if (dtoDevicePatient.PatientProtocol == 1)
                result.PatientProtocol = (int)DefaultDataValues.PatientProtocolNicuBaby;
            else if (dtoDevicePatient.PatientProtocol == 0)
                result.PatientProtocol = (int)DefaultDataValues.PatientProtocolWellBaby;

            // ScreeningConsent
            if (dtoDevicePatient.ScreeningConsent == 1)
                result.ScreeningConsent = (int)DefaultDataValues.ScreeningConsentYes;
            else if (dtoDevicePatient.ScreeningConsent == 2)
                result.ScreeningConsent = (int)DefaultDataValues.ScreeningConsentNo;

            // TrackingConsent
            if (dtoDevicePatient.TrackingConsent == (int)DefaultDataValues.TrackingConsentFullTracking)
                result.TrackingConsent = (int)DefaultDataValues.TrackingConsentFullTracking;
            else if (dtoDevicePatient.TrackingConsent == (int)DefaultDataValues.TrackingConsentSimpleTracking)
                result.TrackingConsent = (int)DefaultDataValues.TrackingConsentSimpleTracking;
            else if (dtoDevicePatient.TrackingConsent == (int)DefaultDataValues.TrackingConsentNoTracking)
                result.TrackingConsent = (int)DefaultDataValues.TrackingConsentNoTracking;

            // IsTrackingPatient
            if (dtoDevicePatient.IsTrackingPatient == 1)
                result.IsTrackingPatient = 1;
            else if (dtoDevicePatient.IsTrackingPatient == 0)
                result.IsTrackingPatient = 0;

            result.Forename = GetString(dtoDevicePatient.Forename);
            result.Surname = GetString(dtoDevicePatient.Surname);
            result.DateOfBirth = dtoDevicePatient.DateOfBirth?.Date; // only the date so we can have a displayed value of a patient dob without the dateTime representation issue

            // Is DateTime.DateOfBirth.HasValue, build value for TimeOfBirth.
            if (dtoDevicePatient.DateOfBirth.HasValue)
            {
                // Seconds are kept, but milliseconds are dropped. For example, a birth at
                // 14:35:20.750 becomes 14:35:20 on _fallBackDate's day. A null DateOfBirth leaves
                // TimeOfBirth unset.
                result.TimeOfBirth = _fallBackDate.Add(new TimeSpan(
                    dtoDevicePatient.DateOfBirth.Value.Hour,
                    dtoDevicePatient.DateOfBirth.Value.Minute,
                    dtoDevicePatient.DateOfBirth.Value.Second));
            }

            // Gender
            switch (dtoDevicePatient.Gender)
            {
                // Only the codes 2, 4 and 8 are recognized. Any other Gender value leaves the
                // field unset.
                case 2: result.Gender = (int)DefaultDataValues.GenderMale; break;
                case 4: result.Gender = (int)DefaultDataValues.GenderFemale; break;
                case 8: result.Gender = (int)DefaultDataValues.GenderIndeterminate; break;
                default:
                    break;
            }

            // Height & Weight
            result.Height = GetString(dtoDevicePatient.Height);
            result.Weight = GetString(dtoDevicePatient.Weight);

            result.BirthLocation = GetString(dtoDevicePatient.BirthLocation);
            result.Title = GetString(dtoDevicePatient.Title);
            result.Initial = GetString(dtoDevicePatient.Initial);
            result.AlsoKnownAs = GetString(dtoDevicePatient.AlsoKnownAs);
            result.MotherId = GetString(dtoDevicePatient.MotherId);
            result.MotherSocialSecurityNumber = GetString(dtoDevicePatient.MotherSocialSecurityNumber);
            result.GestationalAge = (ushort?)(dtoDevicePatient.GestationalAge);

            if (dtoDevicePatient.RaceTypeId != null)
            {
                result.RaceType = dtoDevicePatient.RaceTypeId;
            }

            // Mother properties
            result.MotherForename = GetString(dtoDevicePatient.MotherForename);
            result.MotherSurname = GetString(dtoDevicePatient.MotherSurname);
            result.MotherDoB = dtoDevicePatient.MotherDoB?.Date; // only the date so we can have a displayed value of a patient dob without the dateTime representation issue
            // Unlike the other text fields, the e-mail is copied without trimming, so whitespace
            // or empty strings pass through unchanged.
            result.Email = dtoDevicePatient.MotherEMail1;
            result.MotherStreet = GetString(dtoDevicePatient.MotherStreet);
            result.MotherZip = GetString(dtoDevicePatient.MotherZip);
            result.MotherCity = GetString(dtoDevicePatient.MotherCity);
            result.MotherPhone = GetString(dtoDevicePatient.MotherPhone);

            // Carer properties
            result.CarerForename = GetString(dtoDevicePatient.CarerForename);
            result.CarerSurname = GetString(dtoDevicePatient.CarerSurname);
            
            if (dtoDevicePatient.IsAudiologyReferral != null)
            {
                // Null leaves IsAudiologyReferral unset, while true and false become 1 and 0.
                if ((bool)dtoDevicePatient.IsAudiologyReferral)
                    result.IsAudiologyReferral = 1;
                else
                    result.IsAudiologyReferral = 0;
            }

            // Referral properties
            result.ReferralFrom = GetString(dtoDevicePatient.ReferralFrom);
            result.ReferralTo = GetString(dtoDevicePatient.ReferralTo);
            // This is copied as it is, with its time part kept, unlike the birth dates above.
            result.ReferralDate = dtoDevicePatient.ReferralDate;
            result.ReferralPhone = GetString(dtoDevicePatient.ReferralPhone);

            // Risk Factor Information
            List<PatientRiskIndicator> patientRiskIndicatorList = patientRiskIndicators?.ToList() ?? new List<PatientRiskIndicator>();

            // When there are no indicators, RiskFactorSummary is not assigned at all.
            if (patientRiskIndicatorList.Any())
            {
                // The counts filter on the patient ID again, so the result is still correct when a
                // caller passes unfiltered indicators. Values other than Yes and Unknown are not
                // counted.
                int numAssignedRiskIndicators = patientRiskIndicatorList.Count(
                    pr => pr != null && pr.PatientId == dtoDevicePatient.Id && pr.RiskIndicatorValue == (int)RiskIndicatorValueType.Yes);

                int numUnassignedRiskIndicators = patientRiskIndicatorList.Count(
                    pr => pr != null && pr.PatientId == dtoDevicePatient.Id && pr.RiskIndicatorValue == (int)RiskIndicatorValueType.Unknown);

                CultureInfo currentCulture;
                try
                {
                    // A blank culture uses "en". A name that GetCultureInfo rejects throws, and
                    // the catch below also falls back to "en".
                    currentCulture = !string.IsNullOrWhiteSpace(deviceCulture) ? 
                        CultureInfo.GetCultureInfo(deviceCulture) : CultureInfo.GetCultureInfo("en");
                }
                catch (Exception)
                {
                    currentCulture = CultureInfo.GetCultureInfo("en");
                }

                string numAssignedRisks = GetLocalizedString("PatientRiskIndicators_NumberOfAssignedRisks_Yes", currentCulture);
                string numUnassignedRisks = GetLocalizedString("PatientRiskIndicators_NumberOfAssignedRisks_No", currentCulture);

                // With 2 Yes indicators, 1 Unknown indicator, and suffixes S1 and S2, the summary
                // is "2S1;1S2". A null suffix appears as empty text.
                result.RiskFactorSummary = $"{numAssignedRiskIndicators}{numAssignedRisks};{numUnassignedRiskIndicators}{numUnassignedRisks}";
            }

            return result;
        }

        private string GetString(string text)
        {
            // Null, empty or whitespace-only input gives null. Any other text is returned trimmed
            // at both ends.
            if (string.IsNullOrWhiteSpace(text))
                return null;

            string result = text.Trim();
            if (result.Length == 0)
                return null;

            return result;
        }

        /// <summary>
        /// Looks the resource up in the given culture. A blank result in a culture other than "en"
        /// triggers one retry in "en", whose result, possibly null, is returned.
        /// </summary>
        private string GetLocalizedString(string resourceName, CultureInfo cultureInfo)
        {
            string result = _lazyResourceManager.Value.GetString(resourceName, cultureInfo);
            if (string.IsNullOrWhiteSpace(result) && cultureInfo.Name != "en")
            {
                CultureInfo fallbackCulture = CultureInfo.GetCultureInfo("en");
                // The recursion ends here, because the retry's culture is named "en" and fails the
                // condition above.
                return GetLocalizedString(resourceName, fallbackCulture);
            }

            return result;
        }

        #endregion
    }
}
